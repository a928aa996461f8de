/*
 * View model for the main window that runs a WLAN hosted network and shares a chosen network
 * connection into it through NetSharingService. State moves from Pending to Starting to Listening,
 * then through Stopping back to Pending. Starting and stopping run on the thread pool and report
 * back through the synchronization context captured in the constructor, while _isBackgroundWorking
 * keeps status refreshes from touching State in the meantime. Two dispatcher timers drive polling:
 * one refreshes the connection list every five seconds while Pending, the other re-reads hosted
 * network status at doubling intervals after each WLAN notification. Commands, their CanExecute
 * checks and an error message list tie this state to the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows;
using Pritebex.Models;
using Pritebex.Net;
using Pritebex.Toolkit;
using Microsoft.Win32;
using System.Threading;
using System.Windows.Threading;

namespace Pritebex
{
    public class MainWindowModel : ObservableObject
    {
        private readonly WlanHostedNetwork _hostedNetwork;
        private readonly NetSharingService _netSharingService;

        /// <summary>
        /// Captured on the constructing thread; every background result and WLAN notification is
        /// posted back through it, so the model has to be created on a thread that has a context,
        /// such as the UI thread.
        /// </summary>
        private readonly SynchronizationContext SynchronizationContext;

        private string _apName = string.Empty;
        private string _password = string.Empty;
        private ConnectionCollection _connections = new ConnectionCollection();
        private NetworkInterface _selectedConnection;
        private APClientCollection _clients = new APClientCollection();
        private WorkingState _state;
        /// <summary>
        /// True while a start or stop runs on the thread pool; UpdateHostedNetworkStatus returns
        /// early while it is set, so polling cannot overwrite Starting or Stopping.
        /// </summary>
        private bool _isBackgroundWorking;

        public MainWindowModel()
        {
            SynchronizationContext = SynchronizationContext.Current;

            _hostedNetwork = new WlanHostedNetwork();
            _hostedNetwork.WlanNotification += HostedNetwork_StatusChanged;

            _netSharingService = new NetSharingService();

            SystemEvents.SessionEnding += SystemEvents_SessionEnding;

            // The commands are created before Initialize because the State and SelectedConnection
            // setters call RaiseCanExecuteChanged on them, and Initialize can change both.
            StartSoftApCommand = new DelegateCommand<IPasswordContainer>(StartSoftAp, CanStartSoftAp);
            StopSoftApCommand = new DelegateCommand<object>(StopSoftAp, CanStopSoftAp);
            HelpCommand = new DelegateCommand<object>(Help, CanHelp);
            CloseApplicationCommand = new DelegateCommand<object>(CloseApplication, CanCloseApplication);

            Initialize();
        }

        public string ApName
        {
            get { return _apName; }
            set
            {
                if (_apName != value)
                {
                    _apName = value;
                    RaisePropertyChanged("ApName");
                }
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                if (_password != value)
                {
                    _password = value;
                    RaisePropertyChanged("Password");
                }
            }
        }

        public ConnectionCollection Connections
        {
            get { return _connections; }
            private set
            {
                if (_connections != value)
                {
                    _connections = value;
                    RaisePropertyChanged("Connections");
                }
            }
        }

        public NetworkInterface SelectedConnection
        {
            get { return _selectedConnection; }
            set
            {
                if (_selectedConnection != value)
                {
                    _selectedConnection = value;
                    RaisePropertyChanged("SelectedConnection");
                    // CanStartSoftAp needs a selected connection, so the start command is
                    // re-evaluated.
                    StartSoftApCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public APClientCollection Clients
        {
            get { return _clients; }
            private set
            {
                if (_clients != value)
                {
                    _clients = value;
                    RaisePropertyChanged("Clients");
                }
            }
        }

        public WorkingState State
        {
            get { return _state; }
            private set
            {
                if (_state != value)
                {
                    _state = value;
                    RaisePropertyChanged("State");
                    // Both start and stop availability depend on State; EnableShareConnections
                    // then refreshes the connection list and keeps its polling timer running only
                    // while Pending.
                    StartSoftApCommand.RaiseCanExecuteChanged();
                    StopSoftApCommand.RaiseCanExecuteChanged();
                    EnableShareConnections();
                }
            }
        }

        void SystemEvents_SessionEnding(object sender, SessionEndingEventArgs e)
        {
            Logging.Info("System session ending...");

            // Closing is skipped while a start or stop is in flight; when Listening,
            // CloseApplication begins the stop and defers shutdown until it completes.
            if (CloseApplicationCommand.CanExecute(null))
            {
                CloseApplicationCommand.Execute(null);

            }

            DispatcherHelper.WaitForShutdown();
        }

        private void HostedNetwork_StatusChanged(object sender, WlanHostedNetworkStatusChangedEvent e)
        {
            // The notification is marshalled to the UI thread, where status is refreshed at once
            // and polling restarts at the 1 second minimum, so StatusTimer_Tick picks up changes
            // that arrive shortly after.
            SynchronizationContext.Post((state) =>
                                            {
                                                UpdateHostedNetworkStatus();
                                                _statusTimer.Interval = MIN_STATUS_TIMER_INTERVAL;
                                                _statusTimer.Start();
                                            }, null);
        }

        #region Initialize

        private void Initialize()
        {
            Logging.Info("Initialize connection information...");

            // A stored SSID is reused only if it passes name validation; otherwise a random
            // HotSpot name is generated.
            string ssid = _hostedNetwork.Ssid;

            if (ValidationHelper.ValidateApName(ssid))
            {
                ApName = ssid;
            }
            else
            {
                ApName = ValidationHelper.GetRandomValidApName();
            }

            // The secondary key is taken without validation; CanStartSoftAp validates the password
            // handed in by the view instead.
            Password = _hostedNetwork.SecondaryKey;
            UpdateHostedNetworkStatus();

            // This five-second refresh runs only while State is Pending, because
            // EnableShareConnections starts and stops the timer.
            _nsTimer.Interval = TimeSpan.FromSeconds(5);
            _nsTimer.Tick += delegate
                                 {
                                     UpdateShareConnections();
                                 };
            EnableShareConnections();

            // Only the interval is set here; the status timer is first started by a WLAN
            // notification.
            _statusTimer.Interval = TimeSpan.FromSeconds(1);
            _statusTimer.Tick += StatusTimer_Tick;
        }

        /// <summary>
        /// Bounds for the status polling back-off applied in StatusTimer_Tick.
        /// </summary>
        private readonly TimeSpan MIN_STATUS_TIMER_INTERVAL = TimeSpan.FromSeconds(1);
        private readonly TimeSpan MAX_STATUS_TIMER_INTERVAL = TimeSpan.FromSeconds(32);

        private DispatcherTimer _statusTimer = new DispatcherTimer();

        void StatusTimer_Tick(object sender, EventArgs e)
        {
            // Doubling the interval on each tick means that, starting from 1 s, polls happen 1, 3,
            // 7, 15, 31 and 63 seconds after a notification. The tick that computes 64 s exceeds
            // the 32 s maximum, so it stops the timer but still performs that last update.
            var newInterval = TimeSpan.FromSeconds(_statusTimer.Interval.TotalSeconds * 2);

            if (newInterval > MAX_STATUS_TIMER_INTERVAL)
            {
                _statusTimer.Stop();
            }

            _statusTimer.Interval = newInterval;

            UpdateHostedNetworkStatus();
        }

        #endregion

        #region Connection sharing.

        /// <summary>
        /// SystemIdle priority lets each connection refresh wait until the dispatcher has nothing
        /// else to do.
        /// </summary>
        private DispatcherTimer _nsTimer = new DispatcherTimer(DispatcherPriority.SystemIdle);

        private void EnableShareConnections()
        {
            UpdateShareConnections();
            if (State == WorkingState.Pending)
            {
                _nsTimer.Start();
            }
            else
            {
                // Outside Pending the connection list is not refreshed by the timer.
                _nsTimer.Stop();
            }
        }

        private void UpdateShareConnections()
        {
            // Before starting ICS in current status, we must get enough
            // useful informations to set the ICS role.
            Logging.Info("Begin update share connections.");

            // Guid.Empty means no interface is chosen yet. The choice is taken from the current
            // SelectedConnection, else from the ICS-connected id, else from the local address used
            // for outgoing traffic.
            Guid virtualNetworkGuid = Guid.Empty;
            Guid selectedInterfaceGuid = Guid.Empty;

            if (SelectedConnection != null)
            {
                // The interface Id is parsed as a GUID so it can be compared with device ids.
                selectedInterfaceGuid = new Guid(SelectedConnection.Id);
            }

            WlanHostedNetworkStatus status = _hostedNetwork.Status;
            if (status != null)
            {
                // DeviceId identifies the hosted network's own adapter, which is excluded from the
                // candidates below.
                virtualNetworkGuid = status.DeviceId;

                if (selectedInterfaceGuid == Guid.Empty)
                {
                    string icsConnectId = _netSharingService.IcsConnectedId;
                    if (!string.IsNullOrEmpty(icsConnectId))
                    {
                        selectedInterfaceGuid = new Guid(_netSharingService.IcsConnectedId);
                    }
                }
            }

            List<NetworkInterface> ifaces = new List<NetworkInterface>();

            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Loopback, tunnel, the hosted network adapter and Bluetooth devices are never
                // offered as connections to share.
                if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback
                    || ni.NetworkInterfaceType == NetworkInterfaceType.Tunnel)
                    continue;

                Guid guid = new Guid(ni.Id);
                if (guid == virtualNetworkGuid || ni.IsBluetoothDevice())
                    continue;

                if (selectedInterfaceGuid == Guid.Empty)
                {
                    // This code is used to get the real network interface which was
                    // shared to our fake network, In this way, we can't use 
                    // NetSharingService.ActiveInterface, because the AP's status may
                    // be not Active.
                    string hostName = Dns.GetHostName();
                    // Connecting a UDP client to this host's own name on port 80 sends no packet,
                    // but it makes the socket pick a local endpoint. An interface that owns that
                    // local address becomes the selection. The socket is created again for every
                    // interface examined until one matches.
                    using (var udpClient = new UdpClient(hostName, 80))
                    {
                        var ip = ((IPEndPoint)udpClient.Client.LocalEndPoint).Address;
                        var properties = ni.GetIPProperties();
                        foreach (var address in properties.UnicastAddresses)
                        {
                            if (address.Address.Equals(ip))
                            {
                                selectedInterfaceGuid = guid;
                                break;
                            }
                        }
                    }
                }

                ifaces.Add(ni);
            }

            // The lookups below pick from Connections after it has been synchronized with the
            // filtered list.
            Connections.Synchronize(ifaces);
            // An ICS-connected id, when present, overrides any earlier choice, including the one
            // already in SelectedConnection.
            if (_netSharingService.IcsConnectedId != null)
                selectedInterfaceGuid = new Guid(_netSharingService.IcsConnectedId);

            // If the chosen Guid is not among Connections, SelectedConnection keeps its previous
            // value.
            if (selectedInterfaceGuid != Guid.Empty)
            {
                foreach (NetworkInterface ni in Connections)
                {
                    if (new Guid(ni.Id) == selectedInterfaceGuid)
                    {
                        SelectedConnection = ni;
                        break;
                    }
                }
            }

            // Fallbacks when nothing is selected: the first interface that is Up, returning at
            // once, otherwise the first interface of any status. An empty list leaves
            // SelectedConnection null, which disables the start command.
            if (SelectedConnection == null)
            {
                foreach (NetworkInterface ni in Connections)
                {
                    if (ni.OperationalStatus == OperationalStatus.Up)
                    {
                        SelectedConnection = ni;
                        return;
                    }
                }
            }

            if (SelectedConnection == null && Connections.Count > 0)
            {
                SelectedConnection = Connections[0];
            }

            Logging.Info("End update share connections.");
        }

        #endregion

        #region Hosted network status management.

        private void UpdateHostedNetworkStatus()
        {
            Logging.Info("Begin update Hosted network status.");

            // While a start or stop runs, State belongs to that operation and is set by its
            // completion handler.
            if (_isBackgroundWorking)
            {
                Logging.Info("The application is busy, ignore to update hosted network status.");
                return;
            }

            WlanHostedNetworkStatus status = _hostedNetwork.Status;
            // A null status leaves State and Clients unchanged.
            if (status != null)
            {
                // An active network means Listening however it was started, and the name and key
                // are read back from the running network.
                if (status.State == WlanHostedNetworkState.Active)
                {
                    State = WorkingState.Listening;

                    // Restore the previous working values.
                    ApName = _hostedNetwork.Ssid;
                    Password = _hostedNetwork.SecondaryKey;
                }
                else if (_netSharingService.IsIcsEnabled)
                {
                    // Sharing that is still enabled without an active network is switched off. The
                    // Stopping check covers the case after a failed stop, when the completion
                    // handler re-reads status with State still Stopping.
                    if (State != WorkingState.Stopping)
                    {
                        StopIcsOnlyAsync();
                    }
                }
                else
                {
                    State = WorkingState.Pending;
                }

                if (status.Peers != null && status.Peers.Count > 0)
                {
                    // Building the peer list happens on the thread pool; AddClientsFromPeers then
                    // replaces Clients as a whole on the UI thread.
                    ThreadPool.QueueUserWorkItem(AddClientsFromPeers, status.Peers);
                }
                else
                {
                    // With no peers, the existing collection is cleared in place.
                    Clients.Clear();
                }
            }

            Logging.Info("End update Hosted network.");
        }

        /// <summary>
        /// Runs on a thread pool thread with the non-empty peer list queued by
        /// UpdateHostedNetworkStatus, building a fresh collection off the UI thread.
        /// </summary>
        private void AddClientsFromPeers(object args)
        {
            Logging.Info("Begin add AP clients on a background thread.");
            IList<WlanHostedNetworkPeer> peers = args as IList<WlanHostedNetworkPeer>;
            APClientCollection collection = new APClientCollection();
            int validCount = 0;
            foreach (WlanHostedNetworkPeer peer in peers)
            {
                APClient client = APClient.FromMacAddress(peer.MacAddress);
                collection.Add(client);
                if (client.IsValid)
                    validCount++;
            }

           // Send is synchronous, so the Clients setter has run on the UI thread before this
           // method logs and returns.
           SynchronizationContext.Send((state) => Clients = state as APClientCollection, collection);
           Logging.Info("End add AP clients on a background thread.");
        }

        /// <summary>
        /// Start the hosted network at a background thread.
        /// </summary>
        /// <param name="password"></param>
        private void StartHostedNetworkAsync(string password)
        {
            // Precondition: State is Pending, which CanStartSoftAp also requires; a direct call in
            // any other state throws.
            if (State != WorkingState.Pending)
            {
                throw new InvalidOperationException("Unable to start hosted network, please check the status");
            }

            // Set before the work is queued so status updates are ignored until
            // OnStartHostedNetworkCompleted clears it.
            _isBackgroundWorking = true;
            State = WorkingState.Starting;

            // These values are read on the UI thread and captured, so the background thread does
            // not read view model properties. SelectedConnection is non-null when reached through
            // the command, since CanStartSoftAp checks it.
            string id = SelectedConnection.Id;
            string name = ApName;
            uint maxNumberOfPeers = Settings.MaxNumberOfPeers;

            ThreadPool.QueueUserWorkItem(
                state =>
                    {
                        Exception error = null;
                        try
                        {
                            Logging.Info("Begin start hosted network on a background thread.");

                            WlanHostedNetworkStatus status = _hostedNetwork.Status;
                            if (status == null)
                            {
                                throw new InvalidOperationException("Unable to get hosted network status.");
                            }
                            // Both adapters go to StartIcs as GUID strings, the selected
                            // connection first and the hosted network device second; passing id
                            // through Guid gives it the same format as DeviceId.
                            string networkInterface = status.DeviceId.ToString();
                            string selectedInterfaceId = new Guid(id).ToString();

                            Logging.Info("Start hosted network on a background thread.");
                            _hostedNetwork.Start(name, password, maxNumberOfPeers);

                            Logging.Info("Start ics on a background thread.");
                            _netSharingService.StartIcs(selectedInterfaceId, networkInterface);

                            Logging.Info("End start hosted networkon a background thread.");
                        }
                        catch (Exception e)
                        {
                            // If failed to start ics, stop ics service completely.
                            _netSharingService.StopIcs();
                            // Any failure in reading status, starting the network or starting
                            // sharing stops sharing and is passed to the completion handler; the
                            // hosted network itself is not stopped here.
                            error = e;
                            Logging.Error(e.ToString());
                        }

                        // Post hands the outcome to the UI thread asynchronously; error is null on
                        // success.
                        SynchronizationContext.Post((e1) => OnStartHostedNetworkCompleted((Exception)e1), error);
                    });
        }

        /// <summary>
        /// On success, status is re-read, which moves State to Listening when the network is
        /// active. On failure, State returns to Pending and an error message is queued, which
        /// blocks both start and stop until it is confirmed.
        /// </summary>
        private void OnStartHostedNetworkCompleted(Exception error)
        {
            _isBackgroundWorking = false;

            if (error == null)
            {
                UpdateHostedNetworkStatus();
                return;
            }

            State = WorkingState.Pending;
            ShowMessage(MessageType.UnableStartSoftAp);
        }

        private void StopHostedNetworkAsync()
        {
            // Precondition: State is Listening, as CanStopSoftAp and CloseApplication both check
            // before calling.
            if (State != WorkingState.Listening)
            {
                throw new InvalidOperationException("Unable to stop hosted network, please check the status");
            }

            _isBackgroundWorking = true;
            State = WorkingState.Stopping;

            ThreadPool.QueueUserWorkItem(
                state =>
                    {
                        Exception error = null;
                        try
                        {
                            Logging.Info("Begin stop hosted network on a background thread.");

                            // We must stop the ICS at first.
                            Logging.Info("Stop ics on a background thread");
                            _netSharingService.StopIcs();
                            Logging.Info("Stop hosted network on a backgound thread.");
                            _hostedNetwork.Stop();

                            WlanHostedNetworkStatus status = _hostedNetwork.Status;
                            // Status is checked once after Stop, and ForceStop is the only further
                            // attempt.
                            if (status != null && status.State == WlanHostedNetworkState.Active)
                            {
                                // In some chance the stop hosted network is unsuccessful,
                                // Maybe it is a bug of WlanHostedNetworkStop, so force stop
                                // the hosted network.
                                Logging.Warn("Failed to stop hosted network, force stop it.");
                                _hostedNetwork.ForceStop();
                            }

                            Logging.Info("End stop hosted network on a background thread.");
                        }
                        catch (Exception e)
                        {
                            error = e;
                            Logging.Error(e.ToString());
                        }

                        SynchronizationContext.Post((e1) => OnStopHostedNetworkCompleted((Exception)e1), error);

                    });
        }

        /// <summary>
        /// Used when sharing is found enabled without an active hosted network. It has no State
        /// precondition and reuses the stop completion handler, so success also ends in Pending.
        /// </summary>
        private void StopIcsOnlyAsync()
        {
            _isBackgroundWorking = true;
            State = WorkingState.Stopping;

            ThreadPool.QueueUserWorkItem(
                state =>
                {
                    Exception error = null;
                    try
                    {
                        Logging.Info("Stop ics on a background thread");
                        _netSharingService.StopIcs();
                    }
                    catch (Exception e)
                    {
                        error = e;
                        Logging.Error(e.ToString());
                    }

                    SynchronizationContext.Post((e1) => OnStopHostedNetworkCompleted((Exception)e1), error);

                });
        }

        /// <summary>
        /// Success always ends in Pending; failure re-reads status to decide State and then queues
        /// an error message.
        /// </summary>
        private void OnStopHostedNetworkCompleted(Exception error)
        {
            _isBackgroundWorking = false;

            if (error == null)
            {
                State = WorkingState.Pending;
            }
            else
            {
                UpdateHostedNetworkStatus();
                ShowMessage(MessageType.UnableStopSoftAp);
            }

            // A null CloseApplicationCommand marks a stop requested by CloseApplication, so the
            // application shuts down whether or not the stop succeeded.
            if (CloseApplicationCommand == null)
            {
                // Close application needs stop hosted network.
                Application.Current.Shutdown();
            }
        }

        #endregion

        #region Start Soft AP.

        public DelegateCommand<IPasswordContainer> StartSoftApCommand
        {
            get { return _startSoftApCommand; }
            private set
            {
                if (_startSoftApCommand != value)
                {
                    _startSoftApCommand = value;
                    RaisePropertyChanged("StartSoftApCommand");
                }
            }
        }

        private void StartSoftAp(IPasswordContainer container)
        {
            // container is non-null here when invoked through the command, because CanStartSoftAp
            // rejects null.
            StartHostedNetworkAsync(container.Password);
        }

        private bool CanStartSoftAp(IPasswordContainer container)
        {
            // The model raises CanExecuteChanged for this command from the State and
            // SelectedConnection setters.
            return State == WorkingState.Pending                          // The working state must be pending.
                && ValidationHelper.ValidateApName(ApName)                // The ap name must be valid.
                && container != null
                && ValidationHelper.ValidateApPassword(container.Password)// The password must be valid.       
                && SelectedConnection != null                             // At least one wireless connection had be selected.
                && _messages.Count == 0;                                  // No error info.
        }

        private DelegateCommand<IPasswordContainer> _startSoftApCommand;

        #endregion

        #region Stop Soft AP.

        public DelegateCommand<object> StopSoftApCommand
        {
            get { return _stopSoftApCommand; }
            private set
            {
                if (_stopSoftApCommand != value)
                {
                    _stopSoftApCommand = value;
                    RaisePropertyChanged("StopSoftApCommand");
                }
            }
        }

        private void StopSoftAp(object parameter)
        {
            StopHostedNetworkAsync();
        }

        private bool CanStopSoftAp(object parameter)
        {
            // Stop is available only in Listening and only when no error message is waiting.
            return State == WorkingState.Listening                     // The working state must be listening.
                && _messages.Count == 0;                               // No error info.
        }

        private DelegateCommand<object> _stopSoftApCommand;

        #endregion

        #region Help.

        public DelegateCommand<object> HelpCommand
        {
            get { return _helpCommand; }
            private set
            {
                if (_helpCommand != value)
                {
                    _helpCommand = value;
                    RaisePropertyChanged("HelpCommand");
                }
            }
        }

        private void Help(object parameter)
        {
            // HelpController is resolved from ServiceLocator on every call, both here and in
            // CanHelp.
            var controller = ServiceLocator.GetInstance<HelpController>();
            controller.Show();
        }

        private bool CanHelp(object parameter)
        {
            var controller = ServiceLocator.GetInstance<HelpController>();
            return controller.CanShow;
        }

        private DelegateCommand<object> _helpCommand;

        #endregion

        #region Close application.

        public DelegateCommand<object> CloseApplicationCommand
        {
            get { return _closeApplicationCommand; }
            private set
            {
                if (_closeApplicationCommand != value)
                {
                    _closeApplicationCommand = value;
                    RaisePropertyChanged("CloseApplicationCommand");
                }
            }
        }

        private void CloseApplication(object parameter)
        {
            // With the network running, shutdown is deferred. Both timers are stopped, the command
            // is set to null as the marker read by OnStopHostedNetworkCompleted, and the stop is
            // started. In any other state the application shuts down at once.
            if (State == WorkingState.Listening)
            {
                _statusTimer.Stop();
                _nsTimer.Stop();

                // Close application needs stop softap first.
                // So disable the CloseApplicationCommand for later invoking.
                CloseApplicationCommand = null;
                StopHostedNetworkAsync();
                return;
            }

            Application.Current.Shutdown();
        }

        private bool CanCloseApplication(object parameter)
        {
            // Closing is refused only while a start or stop is in flight.
            return State != WorkingState.Starting && State != WorkingState.Stopping;
        }

        private DelegateCommand<object> _closeApplicationCommand;

        #endregion

        #region Error info

        /// <summary>
        /// An error shown to the user, together with the command that dismisses it.
        /// </summary>
        public class Message
        {
            public MessageType Type { get; set; }

            public DelegateCommand<object> ConfirmationCommand { get; set; }
        }

        /// <summary>
        /// The messages form a stack: the view shows the newest one, and confirming removes the
        /// newest one.
        /// </summary>
        public MainWindowModel.Message LastMessage
        {
            get { return _messages.LastOrDefault(); }
        }

        private void ShowMessage(MessageType type)
        {
            // Each message gets its own command, but every one runs ConfirmMessage, which removes
            // whichever message is newest.
            DelegateCommand<object> command = new DelegateCommand<object>(ConfirmMessage);
            var message = new MainWindowModel.Message { Type = type, ConfirmationCommand = command };
            _messages.Add(message);
            RaisePropertyChanged("LastMessage");
        }

        private void ConfirmMessage(object parameter)
        {
            MainWindowModel.Message message = LastMessage;
            if (message != null)
            {
                _messages.Remove(message);
                RaisePropertyChanged("LastMessage");
            }
        }

        public enum MessageType
        {
            UnableStartSoftAp,
            UnableStopSoftAp
        }

        /// <summary>
        /// A non-empty list disables both the start and stop commands.
        /// </summary>
        private List<MainWindowModel.Message> _messages = new List<MainWindowModel.Message>();

        #endregion

        /// <summary>
        /// Pending means idle and ready to start; Starting and Stopping mark background work;
        /// Listening means the hosted network is active.
        /// </summary>
        public enum WorkingState
        {
            Pending,
            Starting,
            Stopping,
            Listening,
        }
    }
}
