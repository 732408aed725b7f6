using UnityEngine;

namespace miberen {
  /// This class encapsulates a native message that is sent to some native code.
  public class NativeMessage {

    /// This is the unique number assigned by the native code as the callback
    /// object id. The callback object in the native code will receive the message.
    public int CallbackObject {
      get;
      private set;
    }

    /// This is the unique number assigned by the native code as the callback
    /// method id. This method in the callback object receives the message.
    public int CallbackMethod {
      get;
      private set;
    }

    /// <summary>
    /// Names the native module that sent the message; passed to the receiver unchanged.
    /// </summary>
    public string ModuleIdentifier {
      get;
      private set;
    }

    /// <summary>
    /// Null when the message was fired through an overload without arguments.
    /// </summary>
    public string[] MessageArguments {
      get;
      private set;
    }

    /// <summary>
    /// Null unless the five-argument FireNativeCallback overload was used.
    /// </summary>
    public byte[] MessageData {
      get;
      private set;
    }

    /// Creates a native message instance given the required parameters.
    public NativeMessage (int callbackObject, int callbackMethod,
      string moduleIdentifier, string[] messageArguments,
      byte[] messageData) {
      // Values are stored exactly as given; arrays are shared, not copied.
      this.CallbackObject = callbackObject;
      this.CallbackMethod = callbackMethod;
      this.ModuleIdentifier = moduleIdentifier;
      this.MessageArguments = messageArguments;
      this.MessageData = messageData;
    }

  }
}
