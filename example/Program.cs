using System;
using System.Text;
using System.Threading;
using UnityEngine;

namespace miberen.example {
  /// Marks the types whose static Register method sets up a plugin.
  public class ExamplePluginAttribute : Attribute {
  }

  /// The game's plugin: a receiver that prints each native message sent to it.
  [ExamplePlugin]
  public class PrintingPlugin : INativeMessageReceiver {

    /// The id under which the native code reaches this plugin.
    public static int ReceiverId;

    public static void Register () {
      ReceiverId = NativeMessageHandler.RegisterMessageReceiver (new PrintingPlugin ());
    }

    public void OnNativeMessageReceived (int callbackMethod, string moduleIdentifier,
      string[] messageArguments, byte[] binaryData) {
      Console.WriteLine ("received: method " + callbackMethod + ", module " + moduleIdentifier +
        ", arguments [" + string.Join (", ", messageArguments) + "], " + binaryData.Length + " bytes");
    }
  }

  /// Plays the game's part: sets up the plugin, processes native messages and hands a texture over.
  public class Program {

    public static void Main (string[] args) {
      PluginRegistrySupport.RegisterPluginTypes (typeof (ExamplePluginAttribute), "Register");
      foreach (var attribute in RuntimeExtensions.GetCustomAttributes (typeof (PrintingPlugin))) {
        Console.WriteLine (typeof (PrintingPlugin).Name + " is marked " + attribute.GetType ().Name +
          " and registered as receiver " + PrintingPlugin.ReceiverId);
      }

      // This thread plays the native plug-in, which may fire from any thread.
      var native = new Thread (() => {
        foreach (var argument in args) {
          NativeMessageHandler.FireNativeCallback (PrintingPlugin.ReceiverId, 1, "example",
            new[] { argument }, Encoding.UTF8.GetBytes (argument));
        }
        NativeMessageHandler.FireNativeCallback (0, 1, "example");
      });
      native.Start ();

      // As a game's Update does, the main thread delivers the messages until the native side is done.
      while (native.IsAlive) {
        NativeMessageHandler.ProcessMessages ();
        Thread.Sleep (10);
      }
      NativeMessageHandler.ProcessMessages ();

      var textureId = TextureCache.AddTexture (new Texture2D (64, 64));
      Console.WriteLine ("texture added under id " + textureId);
      Console.WriteLine ("texture handed over: " + (TextureCache.GetTexture (textureId, true) != null));
      Console.WriteLine ("texture still cached: " + (TextureCache.GetTexture (textureId) != null));
    }
  }
}
