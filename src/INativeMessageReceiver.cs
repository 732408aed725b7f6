using UnityEngine;

namespace miberen {
	/// <summary>
	/// This interface describes any class instance that wishes to receive native
	/// messages from the underlying native code. Upon receiving a message, the
	/// destination method will be fired.
	/// </summary>
	public interface INativeMessageReceiver {

		/// Evoked when the message receiver receives a native message from the
		/// underlying native source. THIS METHOD WILL BE EVOKED ACROSS THREADS!
		/// This means that any sort of work in this method must be done on the
		/// main thread or a crash will occur.
		void OnNativeMessageReceived (int callbackMethod, string moduleIdentifier,
			string[] messageArguments, byte[] binaryData);
	}
}
