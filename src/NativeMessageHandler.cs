using UnityEngine;
using System;
using System.Collections.Generic;

namespace miberen {
  /// This class will house all of the objects to fire a native callback message
  /// and keep track of any objects that need to receive a callback back into C#.
  public class NativeMessageHandler {

    /// The last callback receiver. This is used to assign each callback receiver
    /// a new unique number.
    private static int sNextReceiverIdentifier = 0;

    /// This is a map of callback receivers that will receive messages based
    /// upon the numbers that are returned by the native code.
    private static Dictionary<int, INativeMessageReceiver> sRegisteredReceivers = new Dictionary<int, INativeMessageReceiver> ();

    /// This is a list of messages that will be passed between all of the various
    /// systems that are in need of a native callback message.
    private static List<NativeMessage> sCurrentMessages = new List<NativeMessage> ();

    /// This is a list of messages that are buffered until the next time that
    /// ProcessMessages is called.
    private static List<NativeMessage> sBufferedMessages = new List<NativeMessage> ();

    /// A message lock for thread safe message processing.
    private static System.Object messageLock = new System.Object ();

    /// Fires a native callback message. This message is buffered until the next time
    /// that ProcessMessages is called.
    public static void FireNativeCallback (int callbackObject, int callbackMethod,
      string moduleIdentifier) {
      FireNativeCallback (callbackObject, callbackMethod, moduleIdentifier, null, null);
    }

    /// <summary>
    /// Fires a callback with string arguments and no binary data; buffered like the other
    /// overloads.
    /// </summary>
    public static void FireNativeCallback (int callbackObject, int callbackMethod,
      string moduleIdentifier, string[] messageArguments) {
      FireNativeCallback (callbackObject, callbackMethod, moduleIdentifier, messageArguments, null);
    }

    public static void FireNativeCallback (int callbackObject, int callbackMethod,
      string moduleIdentifier, string [] messageArguments, byte[] binaryData) {

      // Do not fire a callback to the null callback object.
      if (callbackObject != 0) {
        // Native code may fire from any thread, so the buffer is only touched under messageLock.
        lock (messageLock) {
          var nativeMessage = new NativeMessage(callbackObject, callbackMethod,
            moduleIdentifier, messageArguments, binaryData);

          sBufferedMessages.Add (nativeMessage);
        }
      }
    }

    /// Registers a message receiver that will receive the messages that are sent
    /// specifically to a registered message receiver.
    public static int RegisterMessageReceiver (INativeMessageReceiver receiver) {
      // Ids start at 1, so 0 stays free to mean "no receiver", which FireNativeCallback drops. The
      // counter and dictionary are not locked, so registration must stay on one thread.
      var currentIdentifier = ++sNextReceiverIdentifier;

      // Store the receiver in a dictionary.
      sRegisteredReceivers.Add (currentIdentifier, receiver);

      return currentIdentifier;
    }

    /// Un-registers a message receiver so that it no longer will receive messages.
    public static void UnregisterMessageReceiver (int receiverIdentifier) {
      // Removing an unknown id is a no-op; messages already buffered for it are later skipped.
      sRegisteredReceivers.Remove (receiverIdentifier);
    }

    /// ProcessMessages will fire all of the pending messages against the
    /// active callback objects.
    public static void ProcessMessages () {

      // Save the fresh messages to the side.
      List<NativeMessage> freshMessages;
      lock (messageLock) {
        // Swap the buffer lists instead of copying: the lock is held only for three assignments,
        // and new callbacks fired during delivery go into the other list for the next call.
        freshMessages = sBufferedMessages;
        sBufferedMessages = sCurrentMessages;
        sCurrentMessages = freshMessages;
      }

      // Send out the messages to their destination.
      foreach (var message in sCurrentMessages) {
        // FireNativeCallback already drops object 0; this check repeats that rule.
        if (message.CallbackObject != 0) {

          INativeMessageReceiver receiver = null;
          // Messages for unregistered ids are dropped silently, not retried.
          if (sRegisteredReceivers.TryGetValue (message.CallbackObject, out receiver)) {
            // Delivery runs on the thread that calls ProcessMessages, not the native thread that
            // fired.
            receiver.OnNativeMessageReceived (message.CallbackMethod,
              message.ModuleIdentifier, message.MessageArguments,
              message.MessageData);
          }
        }
      }

      // Clear out all of the messages now.
      sCurrentMessages.Clear ();
    }
  }
}
