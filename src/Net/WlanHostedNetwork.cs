/*
 * Wraps the native WLAN hosted-network API behind one open client handle. The constructor opens
 * the handle, initializes hosted-network settings and registers a callback for hosted-network
 * notifications; each notification is logged and then forwarded to WlanNotification subscribers.
 * Start writes any changed SSID, peer limit and passphrase before starting the network. Stop falls
 * back to ForceStop when the service reports a reason. The property getters query the service
 * afresh on each read. All of these depend on _wlanHandle staying open until Dispose closes it.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Pritebex.Net.WlanApi;
using System.Collections.Generic;
using static Pritebex.Net.WlanApi.SafeNativeMethods;

namespace Pritebex.Net
{
	public class WlanHostedNetwork : IDisposable
	{
		/// <summary>
		/// Client handle from WlanOpenHandle; every native call passes it, and Dispose closes it
		/// only when it is non-zero.
		/// </summary>
		private IntPtr _wlanHandle;
		/// <summary>
		/// Holds the callback delegate passed to native code, so the garbage collector cannot
		/// collect it while the registration is live.
		/// </summary>
		private WlanNotificationAction _wlanNotificationAction;
		private WlanHostedNetworkStatusChangedEventHandler _wlanNotificationHandler;
		private bool _disposed;

		/// <summary>
		/// Initialize must run first because registration needs the open handle; a failure in
		/// either step throws from the constructor.
		/// </summary>
		public WlanHostedNetwork()
		{
			Initialize();
			RegisterNotification();
		}

		~WlanHostedNetwork()
		{
			Dispose(disposing: false);
		}

		public event WlanHostedNetworkStatusChangedEventHandler WlanNotification
		{
			add
			{
				// Lock-free add: combine against a snapshot, then swap it in only if the field
				// still holds that snapshot, otherwise retry with the newer value.
				WlanHostedNetworkStatusChangedEventHandler wlanHostedNetworkStatusChangedEventHandler = this._wlanNotificationHandler;
				WlanHostedNetworkStatusChangedEventHandler wlanHostedNetworkStatusChangedEventHandler2;
				do
				{
					wlanHostedNetworkStatusChangedEventHandler2 = wlanHostedNetworkStatusChangedEventHandler;
					WlanHostedNetworkStatusChangedEventHandler value2 = (WlanHostedNetworkStatusChangedEventHandler)Delegate.Combine(wlanHostedNetworkStatusChangedEventHandler2, value);
					wlanHostedNetworkStatusChangedEventHandler = Interlocked.CompareExchange(ref this._wlanNotificationHandler, value2, wlanHostedNetworkStatusChangedEventHandler2);
				}
				while ((object)wlanHostedNetworkStatusChangedEventHandler != wlanHostedNetworkStatusChangedEventHandler2);
			}
			// Same retry loop as add, using Delegate.Remove; removing a handler that was never
			// added leaves the list unchanged.
			remove
			{
				WlanHostedNetworkStatusChangedEventHandler wlanHostedNetworkStatusChangedEventHandler = this._wlanNotificationHandler;
				WlanHostedNetworkStatusChangedEventHandler wlanHostedNetworkStatusChangedEventHandler2;
				do
				{
					wlanHostedNetworkStatusChangedEventHandler2 = wlanHostedNetworkStatusChangedEventHandler;
					WlanHostedNetworkStatusChangedEventHandler value2 = (WlanHostedNetworkStatusChangedEventHandler)Delegate.Remove(wlanHostedNetworkStatusChangedEventHandler2, value);
					wlanHostedNetworkStatusChangedEventHandler = Interlocked.CompareExchange(ref this._wlanNotificationHandler, value2, wlanHostedNetworkStatusChangedEventHandler2);
				}
				while ((object)wlanHostedNetworkStatusChangedEventHandler != wlanHostedNetworkStatusChangedEventHandler2);
			}
		}

		private void RaiseWlanNotification(ref WLAN_NOTIFICATION_DATA data)
		{
			// Copying to a local keeps a concurrent remove from clearing the delegate between the
			// null check and the call.
			WlanHostedNetworkStatusChangedEventHandler wlanHostedNetworkStatusChangedEventHandler = this._wlanNotificationHandler;
			if (wlanHostedNetworkStatusChangedEventHandler != null)
			{
				wlanHostedNetworkStatusChangedEventHandler(this, new WlanHostedNetworkStatusChangedEvent(new WlanNotificationData(ref data)));
			}
		}

		public string Ssid
		{
			get
			{
				try
				{
					WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS settings = QueryConnectionSettings();
					return settings.hostedNetworkSSID.strSSID;
				}
				catch (Exception exception)
				{
					Logging.Error(exception.ToString());
					return null;
				}
			}
		}

		public string SecondaryKey
		{
			get
			{
				WLAN_HOSTED_NETWORK_REASON failReason = WLAN_HOSTED_NETWORK_REASON.wlan_hosted_network_reason_success;
				int pdwDataSize = 0;
				IntPtr ppvData = IntPtr.Zero;
				bool pbIsPassPhrase = false;
				bool pbPersistent = false;
				// A null result covers both a failed query and an empty key; neither the failure
				// reason nor the passphrase flag is inspected.
				if (WlanHostedNetworkQuerySecondaryKey(_wlanHandle, out pdwDataSize, out ppvData, out pbIsPassPhrase, out pbPersistent, out failReason, IntPtr.Zero) == 0 && 0 < pdwDataSize)
				{
					string text = Marshal.PtrToStringAnsi(ppvData, pdwDataSize);
					WlanFreeMemory(ppvData);
					// The reported size counts the terminating null that Start also counts with
					// key.Length + 1, so the last character is dropped: an 8-character passphrase
					// comes back as 9 bytes and is trimmed to 8.
					return text.Substring(0, text.Length - 1);
				}
				return null;
			}
		}

		public WlanHostedNetworkStatus Status
		{
			get
			{
				IntPtr ppvData = IntPtr.Zero;
				// On success the buffer is freed in finally even if conversion throws; a thrown
				// conversion is logged, then control falls past the if to log again and return
				// null.
				uint result = WlanHostedNetworkQueryStatus(_wlanHandle, out ppvData, IntPtr.Zero);
				if (result == 0)
				{
					try
					{
						WLAN_HOSTED_NETWORK_STATUS pData = new WLAN_HOSTED_NETWORK_STATUS(ppvData);
						return new WlanHostedNetworkStatus(pData);
					}
					catch (Exception ex)
					{
						Logging.Error("Fail to get hosted network status. {0}", ex);
					}
					finally
					{
						WlanFreeMemory(ppvData);
					}
				}
				Logging.Error("Unable to query hosted network status.");
				return null;
			}
		}

		/// <summary>
		/// An empty name keeps the current SSID, while null throws; a peer limit of zero throws.
		/// The network is started after any settings are written.
		/// </summary>
		public void Start(string name, string key, uint maxNumberOfPeers)
		{
			if (name == null)
			{
				throw new ArgumentNullException("name");
			}
			if (maxNumberOfPeers == 0)
			{
				throw new ArgumentException("Invalid max number of peers settings.");
			}
			uint result = 0u;
			WLAN_HOSTED_NETWORK_REASON failReason = WLAN_HOSTED_NETWORK_REASON.wlan_hosted_network_reason_success;
			WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS settings = QueryConnectionSettings();
			// Settings are written only on a change. With SSID "Home" and limit 10, Start("", k,
			// 10) skips the write, while Start("Home", k, 5) writes the same SSID with limit 5.
			if ((name != string.Empty && name != settings.hostedNetworkSSID.strSSID) || maxNumberOfPeers != settings.dwMaxNumberOfPeers)
			{
				WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS pData = settings;
				int size = Marshal.SizeOf(pData);
				if (name != string.Empty)
				{
					pData.hostedNetworkSSID.strSSID = name;
					pData.hostedNetworkSSID.uSSIDLength = name.Length;
				}
				pData.dwMaxNumberOfPeers = maxNumberOfPeers;
				// The struct is copied to unmanaged memory because the native call takes a raw
				// pointer and size; the buffer is released whether or not the call succeeds.
				IntPtr buffer = Marshal.AllocHGlobal(size);
				try
				{
					Marshal.StructureToPtr(pData, buffer, fDeleteOld: true);
					result = WlanHostedNetworkSetProperty(_wlanHandle, WLAN_HOSTED_NETWORK_OPCODE.wlan_hosted_network_opcode_connection_settings, size, buffer, out failReason, IntPtr.Zero);
					if (result != 0)
					{
						throw new WlanApiException("Unable to set hosted network connection name.");
					}
				}
				finally
				{
					Marshal.FreeHGlobal(buffer);
				}
			}
			// The passphrase is set only when non-empty and different from the stored one, which
			// costs an extra native query through SecondaryKey.
			if (key != null && key != string.Empty && key != SecondaryKey)
			{
				IntPtr keyBuffer = Marshal.StringToCoTaskMemAnsi(key);
				try
				{
					// The length includes the terminating null added by the ANSI conversion; the
					// key is stored as a persistent passphrase.
					result = WlanHostedNetworkSetSecondaryKey(_wlanHandle, key.Length + 1, keyBuffer, bIsPassPhrase: true, bPersistent: true, out failReason, IntPtr.Zero);
					if (result != 0)
					{
						throw new WlanApiException("Unable to set hosted network secondary key.");
					}
				}
				finally
				{
					Marshal.FreeCoTaskMem(keyBuffer);
				}
			}
			if ((result = WlanHostedNetworkStartUsing(_wlanHandle, out failReason, IntPtr.Zero)) != 0)
			{
				// An unavailable wireless interface gets its own exception type so callers can
				// tell it apart from other start failures.
				if (failReason == WLAN_HOSTED_NETWORK_REASON.wlan_hosted_network_reason_interface_unavailable)
				{
					throw new WlanHostedNetworkDeviceUnavailableException();
				}
				throw new WlanApiException("Unable to start hosted network.");
			}
		}

		public void Stop()
		{
			WLAN_HOSTED_NETWORK_REASON failReason = WLAN_HOSTED_NETWORK_REASON.wlan_hosted_network_reason_success;
			switch (WlanHostedNetworkStopUsing(_wlanHandle, out failReason, IntPtr.Zero))
			{
			case ERROR_SUCCESS:
			case ERROR_INVALID_STATE:
				// Even a successful or invalid-state return can carry a non-zero reason; only then
				// is a forced stop attempted, which throws if it fails.
				if (failReason != 0)
				{
					Logging.Warn("Failed to stop HNW successfully, reason = {0}", failReason.ToString());
					Logging.Info("Forcing HNW to stop now...");
					ForceStop();
				}
				break;
			default:
				throw new WlanApiException("Unable to stop hosted network.");
			}
		}

		public void ForceStop()
		{
			WLAN_HOSTED_NETWORK_REASON failReason = WLAN_HOSTED_NETWORK_REASON.wlan_hosted_network_reason_success;
			uint result = WlanHostedNetworkForceStop(_wlanHandle, out failReason, IntPtr.Zero);
			if (result != 0)
			{
				throw new WlanApiException("Unable to stop hosted network.");
			}
		}

		private void Initialize()
		{
			uint negotiatedVersion = 0u;
			// Requests the API version named by WLAN_API_VERSION_2_0 and stores the handle in
			// _wlanHandle; the negotiated version is not checked.
			uint result = WlanOpenHandle(WLAN_API_VERSION_2_0, IntPtr.Zero, out negotiatedVersion, out _wlanHandle);
			if (result != 0)
			{
				throw new WlanApiException("Unable to open the Wlan handle.");
			}
			WLAN_HOSTED_NETWORK_REASON failReason = WLAN_HOSTED_NETWORK_REASON.wlan_hosted_network_reason_success;
			// Settings initialization runs on every construction; its failure reason is not
			// carried into the exception.
			result = WlanHostedNetworkInitSettings(_wlanHandle, out failReason, IntPtr.Zero);
			if (result != 0)
			{
				throw new WlanApiException("Unable to initialzie the Wlan settings.");
			}
		}

		private void RegisterNotification()
		{
			IntPtr prevNotifSource = IntPtr.Zero;
			_wlanNotificationAction = OnWlanNotification;
			// Only hosted network notifications are requested, and repeated identical notifications
			// are ignored.
			uint result = WlanRegisterNotification(_wlanHandle, WLAN_NOTIFICATION_SOURCE_HNWK, bIgnoreDuplicate: true, _wlanNotificationAction, IntPtr.Zero, IntPtr.Zero, out prevNotifSource);
			if (result != 0)
			{
				throw new WlanApiException("Unable to register notification.");
			}
		}

		private WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS QueryConnectionSettings()
		{
			uint opcodeValueType = 0u;
			IntPtr ppvData = IntPtr.Zero;
			int dataSize = MarshalHelper.GetSizeOf<WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS>();
			uint result = WlanHostedNetworkQueryProperty(_wlanHandle, WLAN_HOSTED_NETWORK_OPCODE.wlan_hosted_network_opcode_connection_settings, out dataSize, out ppvData, out opcodeValueType, IntPtr.Zero);
			if (result != 0)
			{
				throw new WlanApiException("Unable to query hosted network connection settings.");
			}
			try
			{
				// The structure is copied into managed memory before the native buffer is freed,
				// so the returned value stays valid afterwards.
				return MarshalHelper.ToStructure<WLAN_HOSTED_NETWORK_CONNECTION_SETTINGS>(ppvData);
			}
			finally
			{
				WlanFreeMemory(ppvData);
			}
		}

		private void DumpWlanNotification(ref WLAN_NOTIFICATION_DATA data)
		{
			Logging.Info("WLAN_NOTIF: Inf GUID: {0}, data size: {1}", data.InterfaceGuid, data.dwDataSize);
			if (WLAN_NOTIFICATION_SOURCE_NONE == data.NotificationSource)
			{
				Logging.Info("Src: WLAN_NOTIFICATION_SOURCE_NONE");
			}
			else if (WLAN_NOTIFICATION_SOURCE_ALL == data.NotificationSource)
			{
				Logging.Info("Src: WLAN_NOTIFICATION_SOURCE_ALL");
			}
			else if (WLAN_NOTIFICATION_SOURCE_ACM == data.NotificationSource)
			{
				Logging.Info("Src: WLAN_NOTIFICATION_SOURCE_ACM");
			}
			else if (WLAN_NOTIFICATION_SOURCE_HNWK == data.NotificationSource)
			{
				Logging.Info("Src: WLAN_NOTIFICATION_SOURCE_HNWK");
				// Notification codes are interpreted only for hosted-network notifications; for a
				// state change, pData is read as a WLAN_HOSTED_NETWORK_STATE_CHANGE.
				WLAN_HOSTED_NETWORK_NOTIFICATION_CODE notificationCode = (WLAN_HOSTED_NETWORK_NOTIFICATION_CODE)data.NotificationCode;
				switch (notificationCode)
				{
				case WLAN_HOSTED_NETWORK_NOTIFICATION_CODE.wlan_hosted_network_peer_state_change:
					Logging.Info("NotifCode: wlan_hosted_network_peer_state_change");
					break;
				case WLAN_HOSTED_NETWORK_NOTIFICATION_CODE.wlan_hosted_network_radio_state_change:
					Logging.Info("NotifCode: wlan_hosted_network_radio_state_change");
					break;
				case WLAN_HOSTED_NETWORK_NOTIFICATION_CODE.wlan_hosted_network_state_change:
				{
					Logging.Info("NotifCode: wlan_hosted_network_state_change");
					WLAN_HOSTED_NETWORK_STATE_CHANGE stateChange = MarshalHelper.ToStructure<WLAN_HOSTED_NETWORK_STATE_CHANGE>(data.pData);
					Logging.Info("HNWK_S_CHNG: OldState: {0}, NewState: {1}, CHG_Reason: {2}", stateChange.OldState, stateChange.NewState, stateChange.StateChangeReason);
					break;
				}
				default:
					Logging.Info("NotifCode: unexpected notif code!!");
					break;
				}
			}
			else if (WLAN_NOTIFICATION_SOURCE_MSM == data.NotificationSource)
			{
				Logging.Info("Src: WLAN_NOTIFICATION_SOURCE_MSM");
			}
			else if (WLAN_NOTIFICATION_SOURCE_ONEX == data.NotificationSource)
			{
				Logging.Info("Src: WLAN_NOTIFICATION_SOURCE_ONEX");
			}
			else if (WLAN_NOTIFICATION_SOURCE_IHV == data.NotificationSource)
			{
				Logging.Info("Src: WLAN_NOTIFICATION_SOURCE_IHV");
			}
			else if (WLAN_NOTIFICATION_SOURCE_SECURITY == data.NotificationSource)
			{
				Logging.Info("Src: WLAN_NOTIFICATION_SOURCE_SECURITY");
			}
			else
			{
				Logging.Info("Src: Unknown");
			}
		}

		/// <summary>
		/// Native callback target: every notification is logged before subscribers see it, and
		/// handlers run synchronously on the thread that invoked the callback.
		/// </summary>
		private void OnWlanNotification(ref WLAN_NOTIFICATION_DATA data, IntPtr context)
		{
			DumpWlanNotification(ref data);
			RaiseWlanNotification(ref data);
		}

		public void Dispose()
		{
			Dispose(disposing: true);
			// Finalization is suppressed only after a successful close; if closing throws, the
			// finalizer still runs and tries again.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// _disposed is set only after the handle closes. If closing fails, the exception leaves
		/// the flag unset, and a later call tries again. A handle that never opened is not closed.
		/// Handlers are cleared only on explicit disposal.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (_disposed)
			{
				return;
			}
			if (disposing)
			{
				this._wlanNotificationHandler = null;
			}
			if (_wlanHandle != IntPtr.Zero && WlanCloseHandle(_wlanHandle, IntPtr.Zero) != 0)
			{
				throw new WlanApiException("Unable to close Wlan handle.");
			}
			_disposed = true;
		}
	}

}
