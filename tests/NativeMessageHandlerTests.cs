/*
 * Checks the static NativeMessageHandler's queue. A callback fired from any thread reaches its
 * receiver only when ProcessMessages runs, and it arrives once, with its values passed through
 * unchanged. Object id 0 and unregistered ids get nothing, and the shorter FireNativeCallback
 * overloads deliver null arguments and data. A callback fired during a delivery waits for the next
 * ProcessMessages. Each test registers its own RecordingReceiver and uses only the id it gets
 * back, because the handler is shared by all tests.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace miberen.tests {
  /// Records every message it receives; onReceive runs inside the delivery.
  class RecordingReceiver : INativeMessageReceiver {
    public List<object[]> Received = new List<object[]> ();
    public Action onReceive;

    public void OnNativeMessageReceived (int callbackMethod, string moduleIdentifier,
      string[] messageArguments, byte[] binaryData) {
      // Stored in parameter order, the same order as the expected object arrays in the tests.
      Received.Add (new object[] { callbackMethod, moduleIdentifier, messageArguments, binaryData });
      onReceive?.Invoke ();
    }
  }

  /// NativeMessageHandler is static, so all its tests stay in this one class.
  public class NativeMessageHandlerTests {

    [Fact]
    public void MessageFiredOnAnotherThreadIsDeliveredOnceByProcessMessages () {
      var receiver = new RecordingReceiver ();
      var id = NativeMessageHandler.RegisterMessageReceiver (receiver);
      var arguments = new[] { "a", "b" };
      var data = new byte[] { 1, 2, 3 };

      var native = new Thread (() =>
        NativeMessageHandler.FireNativeCallback (id, 7, "module", arguments, data));
      native.Start ();
      // Join makes sure the firing has finished before the check, so the empty list shows the
      // message is queued and not delivered on the firing thread.
      native.Join ();
      Assert.Empty (receiver.Received);

      // Called three times where one would do: the single message afterwards shows that a
      // delivered message is removed and not delivered again.
      for (var i = 0; i < 3; i++) {
        NativeMessageHandler.ProcessMessages ();
      }

      var message = Assert.Single (receiver.Received);
      Assert.Equal (new object[] { 7, "module", arguments, data }, message);
    }

    [Fact]
    public void ObjectZeroAndUnregisteredIdsReceiveNothing () {
      var receiver = new RecordingReceiver ();
      var id = NativeMessageHandler.RegisterMessageReceiver (receiver);
      // The test needs a nonzero id, so the message fired at 0 below could not reach this
      // receiver.
      Assert.NotEqual (0, id);

      NativeMessageHandler.FireNativeCallback (0, 1, "module");
      NativeMessageHandler.ProcessMessages ();
      NativeMessageHandler.UnregisterMessageReceiver (id);
      NativeMessageHandler.FireNativeCallback (id, 1, "module");
      NativeMessageHandler.ProcessMessages ();

      Assert.Empty (receiver.Received);
    }

    [Fact]
    public void ShorterOverloadsDeliverNullArgumentsAndData () {
      var receiver = new RecordingReceiver ();
      var id = NativeMessageHandler.RegisterMessageReceiver (receiver);
      var arguments = new[] { "a" };

      NativeMessageHandler.FireNativeCallback (id, 1, "three");
      NativeMessageHandler.FireNativeCallback (id, 2, "four", arguments);
      NativeMessageHandler.ProcessMessages ();

      Assert.Equal (new[] {
        new object[] { 1, "three", null, null },
        new object[] { 2, "four", arguments, null } }, receiver.Received);
    }

    [Fact]
    public void CallbackFiredDuringDeliveryWaitsForNextProcessMessages () {
      var receiver = new RecordingReceiver ();
      var id = NativeMessageHandler.RegisterMessageReceiver (receiver);
      receiver.onReceive = () => {
        // The callback clears itself first, so the second delivery does not fire a third message.
        receiver.onReceive = null;
        NativeMessageHandler.FireNativeCallback (id, 2, "second");
      };

      NativeMessageHandler.FireNativeCallback (id, 1, "first");
      NativeMessageHandler.ProcessMessages ();
      // One ProcessMessages delivers only the first message; the message fired during that
      // delivery is left for the next call.
      Assert.Single (receiver.Received);

      NativeMessageHandler.ProcessMessages ();
      Assert.Equal ("second", receiver.Received[1][1]);
    }
  }
}
