// Test support for the app core: a Factory whose providers are plain recording fakes, joined with
// the app's own DatabaseManager, LogManager and InAppPurchaseManager, and set as the singleton.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using Plugin.InAppBilling;
using ReactiveUI;
using Selvolia.Medical.AlbuSoins.App;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;
using Xunit;

namespace Selvolia.Tests
{
    using VM = ViewModel<Factory, eViewKind, DatabaseManager, LogManager, Guid>;

    /// <summary>The factory is a static singleton: the app tests run one at a time.</summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class AppCollection { public const string Name = "App core"; }

    /// <summary>
    /// Joins recording fakes, built in the constructor around this factory, with a database manager
    /// and a log manager that are created only on first read. A test that never touches the
    /// database therefore never opens one.
    /// </summary>
    public sealed class TestFactory : Factory
    {
        /// <summary>
        /// Per-test temporary folder. It is also HOME, the settings file's folder and the device's
        /// storage, so everything a test writes lands here and Stop deletes it as a whole.
        /// </summary>
        readonly string root;
        /// <summary>
        /// Null until DatabaseManager is first read or set. DatabaseManagerOrNull returns it
        /// without creating it.
        /// </summary>
        DatabaseManager db;
        /// <summary>
        /// Created on first read of LogManager as a TestLogManager, so failed error inserts reach
        /// RecordInsertFailure.
        /// </summary>
        LogManager log;
        public readonly TestNavigator Nav;
        public readonly TestUi Ui;
        /// <summary>
        /// Each entry is one error the log manager could not store. RecordInsertFailure adds
        /// entries under a lock on this list.
        /// </summary>
        public readonly List<(string Message, string StackTrace)> InsertFailures = new List<(string, string)>();

        /// <summary>
        /// Private: Start is the only way to build one, and it also prepares the environment and
        /// sets the singleton.
        /// </summary>
        TestFactory(string _root) : base(eSoftwareMark.AlbuSoins, eSubSoftwareMark.Nurse)
        {
            root = _root;
            Nav = new TestNavigator(this);
            Ui = new TestUi(this);
            // The root folder becomes the device's external storage and memo folder.
            DeviceManager = new TestDevice(this, _root);
            Binder = new TestBinder(this);
            InAppManager = new TestInAppManager(this);
            SignatureManager = new TestSignature(this);
        }

        /// <summary>
        /// The fields Nav and Ui give tests typed access to the recorded calls; these overrides
        /// hand the same objects to the app as their base types.
        /// </summary>
        public override NavigationProvider<Factory, eViewKind, DatabaseManager, LogManager, Guid> Navigator => Nav;
        public override UIHelperProvider<Factory, eViewKind, DatabaseManager, LogManager, Guid> UIHelper => Ui;
        public override DeviceManager<Factory, eViewKind, DatabaseManager, LogManager, Guid> DeviceManager { get; }
        public override Binder<Factory, eViewKind, DatabaseManager, LogManager, Guid> Binder { get; }
        public override InAppPurchaseManager InAppManager { get; }
        public override SignatureManager SignatureManager { get; }
        /// <summary>
        /// Assigning null makes the next read build a new DatabaseManager for this factory.
        /// </summary>
        public override DatabaseManager DatabaseManager { get => db ?? (db = new DatabaseManager(this)); set => db = value; }
        /// <summary>
        /// Lets callers check for an existing manager without creating one as a side effect.
        /// </summary>
        public override DatabaseManager DatabaseManagerOrNull => db;
        public override LogManager LogManager => log ?? (log = new TestLogManager(this));

        /// <summary>A new user with empty settings, documents and store purchases, as the singleton.</summary>
        public static TestFactory Start()
        {
            // The GUID in "N" format (32 hex digits, no hyphens) keeps every test's folder
            // distinct from other runs and from leftovers.
            string root = Path.Combine(Path.GetTempPath(), "selvolia-app-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            // Environment variables are process-wide, which is one reason the app tests run one at
            // a time.
            Environment.SetEnvironmentVariable("HOME", root); // PathHelper.GetDocumentsPath()
            // The settings file sits inside the new folder, so each test begins with no saved
            // settings.
            Environment.SetEnvironmentVariable("ALBUSOINS_SETTINGS_FILE", Path.Combine(root, "settings.json"));
            // A new user id for each test; AddPatient and AddEvent stamp it as the author.
            SettingsHelper.UserId = Guid.NewGuid();
            // Without cleared purchases, NetworkVersionPurchased could see a purchase left by an
            // earlier test.
            InAppBillingTestHooks.ClearPurchases();
            // The assignment yields the value stored in Singleton, and the cast turns it back into
            // the TestFactory just created.
            return (TestFactory)(Singleton = new TestFactory(root));
        }

        /// <summary>Gives the singleton back, so the next app start builds its own factory.</summary>
        public static void Release() => Singleton = null;

        /// <summary>Closes the database and removes the user's files; a crash in a UI action fails the test.</summary>
        public void Stop()
        {
            // The database is reset before the folder is deleted, so the folder goes only after
            // the database has let go of its files.
            ResetDatabaseManager();
            InAppBillingTestHooks.ClearPurchases();
            // Only IOException is swallowed: a folder that can't be removed leaves files behind
            // but does not fail the test. Other exceptions still escape.
            try { Directory.Delete(root, true); } catch (IOException) { }
            // Checked last, so the database and files are cleaned up even when a UI action
            // crashed.
            Assert.Empty(Ui.Crashes);
        }

        /// <summary>
        /// Called by TestLogManager when the database refuses an error record.
        /// </summary>
        public void RecordInsertFailure(string _message, string _stackTrace)
        {
            lock (InsertFailures) InsertFailures.Add((_message, _stackTrace));
        }
    }

    /// <summary>Records the errors the database could not take.</summary>
    public sealed class TestLogManager : LogManager
    {
        public TestLogManager(TestFactory _factory) : base(_factory) { }

        /// <summary>
        /// The cast holds because only TestFactory builds this log manager and passes itself.
        /// </summary>
        internal override void OnInsertErrorFailed(string _message, string _stackTrace) => ((TestFactory)Factory).RecordInsertFailure(_message, _stackTrace);
    }

    /// <summary>Records the navigation as "Start &lt;view&gt;", "Pop &lt;withResult&gt;", "PopTo &lt;view&gt;".</summary>
    public sealed class TestNavigator : NavigationProvider<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        /// <summary>
        /// One entry per navigation call, such as "Start" followed by the view kind. Adds happen
        /// under a lock on this list.
        /// </summary>
        public readonly List<string> Calls = new List<string>();
        public TestNavigator(Factory _f) : base(_f) { }
        void Record(string _call) { lock (Calls) Calls.Add(_call); }
        /// <summary>
        /// Only the view kind is recorded; the pop, clear-stack, animation and button flags are
        /// ignored.
        /// </summary>
        public override void StartView(eViewKind _view, bool _withPop = false, bool _clearStack = false, bool _animate = true, bool _clearLeftButton = true) => Record("Start " + _view);
        public override void PopCurrentView(bool _withResult = false) => Record("Pop " + _withResult);
        /// <summary>
        /// Always reports success, so callers take the path where the target view was found.
        /// </summary>
        public override bool PopToView(eViewKind _targetView, eViewKind _viewToOpen, bool _animate = true, bool _withPop = false) { Record("PopTo " + _targetView); return true; }
        /// <summary>
        /// The result view model is dropped; nothing is passed back to the previous screen.
        /// </summary>
        public override void SetResult(VM _vm) { }
        public override void Disconnect() => Record("Disconnect");
    }

    /// <summary>Records dialogs and errors; runs UI actions at once, one at a time like a UI thread.</summary>
    public sealed class TestUi : UIHelperProvider<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        /// <summary>
        /// Static, so actions from every TestUi in the process run one at a time, as on a single UI
        /// thread.
        /// </summary>
        static readonly object UiThread = new object();
        /// <summary>
        /// Count of RunOnUiThread calls started and not yet finished; Idle is true only at zero.
        /// </summary>
        int pending;
        public readonly List<(string Title, string Text, DialogButton Negative, DialogButton Neutral, DialogButton Positive)> Dialogs = new List<(string, string, DialogButton, DialogButton, DialogButton)>();
        public readonly List<string> Errors = new List<string>();
        public readonly List<Exception> Crashes = new List<Exception>();
        public TestUi(Factory _f) : base(_f) { WaitingManager = new TestWaiting(_f); }
        /// <summary>
        /// Volatile read, so a test polling Idle from another thread sees the latest count.
        /// </summary>
        public bool Idle => Volatile.Read(ref pending) == 0;
        public override WaitingManager<Factory, eViewKind, DatabaseManager, LogManager, Guid> WaitingManager { get; }
        public override void ShowDialog(string _title, string _text, DialogButton _negativeButton, DialogButton _neutralButton, DialogButton _positiveButton, bool cancellable = false) { lock (Dialogs) Dialogs.Add((_title, _text, _negativeButton, _neutralButton, _positiveButton)); }
        public override void ShowError(string error) { lock (Errors) Errors.Add(error); }
        /// <summary>
        /// Runs the action on the caller's thread before returning, so its effects can be checked
        /// at once. Monitor locks can be re-entered, so an action that itself calls RunOnUiThread
        /// doesn't deadlock.
        /// </summary>
        public override void RunOnUiThread(Action _action)
        {
            // Counted before taking the lock, so Idle is already false while an action waits for
            // its turn.
            Interlocked.Increment(ref pending);
            // A throwing action is stored in Crashes rather than thrown to the caller; Stop then
            // fails the test if the list is not empty.
            try { lock (UiThread) _action(); }
            catch (Exception ex) { lock (Crashes) Crashes.Add(ex); }
            finally { Interlocked.Decrement(ref pending); }
        }
        /// <summary>
        /// Pickers and text requests show nothing and never call back, so any flow waiting on their
        /// callbacks doesn't go on.
        /// </summary>
        public override void ShowDatePicker(DateTime defaultDate, Action<DateTime> onDatePicked, DateTime? maxDate = null, DateTime? minDate = null, eDatePickerMode datePickerMode = eDatePickerMode.Date) { }
        public override void ShowSelectionDialog(string _title, string[] values, Action<int> onSelected, bool[] _checked = null) { }
        public override void ShowRequestTextDialog(string _title, string _text, Action<string> _onTextEntered, string _defaultText = null, string _placeholder = null, eKeyboardType _keyboardType = eKeyboardType.Default) { }
        public override void ShowInfoNotModal(string _text, string btnText, Action onBtnClicked, bool _showAsToast = false) { }
        public override void ShowTuto(object _target, string _title, string _message, Action _onPromptHidden, string _iconName = null, int _section = 0, int _row = 0, bool _focalTransparent = false, float? _focalRadius = null) { }
        public override void SetScreenTitle(string _title) { } public override void ScrollTo(string _viewName) { }
        public override void ScrollTopOfList(string _viewName) { } public override void HideKeyboard() { }
    }

    /// <summary>Shows nothing: the base runs the action as a background task.</summary>
    public sealed class TestWaiting : WaitingManager<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        public TestWaiting(Factory _f) : base(_f) { }
        /// <summary>
        /// Runs the action synchronously with no waiting screen; updates and closing do nothing.
        /// </summary>
        protected override void ShowCore(WaitingContext _context, Action _action) => _action();
        protected override void UpdateCore(WaitingContext _context) { }
        protected override void CloseCore() { }
    }

    /// <summary>An Android device without network, camera, microphone or position.</summary>
    public sealed class TestDevice : DeviceManager<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        readonly string storage;
        public TestDevice(Factory _f, string _storage) : base(_f) { storage = _storage; }
        public override eMobilePlatform Platform => eMobilePlatform.Android;
        /// <summary>
        /// With no connection, code that needs the network takes its offline path.
        /// </summary>
        public override bool CheckConnectionAvailable() => false;
        public override eConnectionType GetConnectionType() => eConnectionType.ConnectionTypeOff;
        public override string GetExternalStorageDirectory() => storage;
        /// <summary>
        /// The memo file is named after the key (the GUID's default hyphenated form) plus ".m4a",
        /// inside the test folder.
        /// </summary>
        public override string GetMemoFilePath(Guid _key) => Path.Combine(storage, _key + ".m4a");
        /// <summary>
        /// Capturing does nothing and loading returns null, so no picture is ever obtained.
        /// </summary>
        public override void TakePicture() { } public override void ClearPictureCache(string _path) { } public override byte[] LoadPictureFromPath(string _filePath, int maxWidthOrHeight = 0) => null;
        public override bool ShouldShowLoadingWhileLoadingPicture(string _filePath, int maxWidthOrHeight) => false; public override void GetAllImagesPath(Action<List<string>> _action) { }
        public override void StartRecordingMemo(Guid _key, Action<Guid> onRecordingAllowed) { } protected override bool CheckMemo(string _path) => false; protected override string StopRecordingMemoCore() => null;
        public override void PlayMemos(string[] _memoFilePaths, Action _onFinishedPlaying) { } public override void PlayMemo(string _memoFilePath, Action _onFinishedPlaying) { } public override void StopMemo() { }
        public override TimeSpan GetPlayingMemoTimeLength() => TimeSpan.Zero; public override TimeSpan GetPlayingMemoCurrentTime() => TimeSpan.Zero;
        public override GpsAddress GetAddressFromCoordinates(GpsCoordinates _coordinates) => null; public override GpsCoordinates GetCoordinatesFromAddress(string _address) => null; public override bool HasLocationPermission() => false;
        public override void RequestPermissionLocation(Action onGranted) { } public override void DisplayMap(string _address) { }
        public override bool CheckSimAvailable() => false; public override void StartPhoneCall(string _phoneNb) { } public override void ShareQRCode(string message, string qrCode) { }
        public override void ShareFiles(string[] files) { } public override void ShareEmail(string address, string subject, string message, bool isHtml = false) { } public override void CopyToClipboard(string _title, string _text) { }
        public override void OpenUrl(string _url) { } public override void DownloadFileInBackground(string _url, string fileName, string notificationName, string doneText) { }
        /// <summary>
        /// Fixed version and device strings, so values built from them are the same on every run.
        /// </summary>
        public override string GetAppVersionCode() => "1"; public override string GetAppVersionName() => "1.0"; public override string GetSystemVersion() => "test";
        public override System.Version GetSystemSdkVersion() => new System.Version(1, 0); public override string GetDeviceModel() => "test";
    }

    /// <summary>Binds nothing; BuildReactiveList is the base's.</summary>
    public sealed class TestBinder : Binder<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        public TestBinder(Factory _f) : base(_f) { }
        /// <summary>
        /// No converter and no UI components are found, so no property is bound to any view.
        /// </summary>
        protected override IBindingTypeConverter BuildConverter(Type _viewModel, Type _view, ePropertyNameLogic _logic) => null;
        protected override object FindComponent<TView>(Type _viewType, string _componentName, TView _view) => null;
        public override void CreateListBinding<TView, TViewModel>(TView _view, TViewModel _viewModel, PropertyInfo _pi, ListBindingAttribute _binding) { }
        public override void CreateImageBinding<TView, TViewModel>(TView _view, TViewModel _viewModel, PropertyInfo _pi, ImageBindingAttribute _binding) { }
        public override void CreateDropDownListBinding<TView, TViewModel>(TView _view, TViewModel _viewModel, PropertyInfo _pi, DropDownListBindingAttribute _binding) { }
        protected override Expression BuildView2ModelAffectingExpression<TView>(TView _view, BindingCoreAttribute _binding, ParameterExpression _param) => null;
        protected override string DetermineUIComponentNamePropertyName(Type _type) => null; protected override string DetermineUIComponentNamePropertyName(ePropertyNameLogic _logic) => null; protected override string DetermineEventName(eEventType _type) => null;
    }

    /// <summary>As on Android: the network version is bought when the store's last purchase is paid.</summary>
    public sealed class TestInAppManager : InAppPurchaseManager
    {
        /// <summary>
        /// The store product id that is both reported as InAppProductName and looked up by the
        /// purchase logic.
        /// </summary>
        public const string Product = "selvolia.albusoins.vreseau";
        public TestInAppManager(Factory _f) : base(_f) { }
        public override string InAppProductName => Product;
        /// <summary>
        /// True only when the last purchase exists and is in the Purchased state. A null last
        /// purchase gives null, which is not Purchased, so false.
        /// </summary>
        public override bool NetworkVersionPurchased() => GetLastPurchase()?.State == PurchaseState.Purchased;
        /// <summary>
        /// Receipts are never accepted as valid here.
        /// </summary>
        protected override bool ValidateReceipt() => false;
        /// <summary>
        /// A null purchase or one already acknowledged returns true without calling the store. Only
        /// an unacknowledged purchase calls AcknowledgePurchaseAsync, and it waits for the store's
        /// answer.
        /// </summary>
        protected override bool AcknowledgePurchase(InAppBillingPurchase purchase) => purchase?.IsAcknowledged != false || CrossInAppBilling.Current.AcknowledgePurchaseAsync(purchase.PurchaseToken).Result;
    }

    /// <summary>
    /// Saving a signature returns null, so no signature id is ever produced.
    /// </summary>
    public sealed class TestSignature : SignatureManager
    {
        public TestSignature(Factory _f) : base(_f) { }
        public override Guid? SaveSignature(Xamarin.Controls.SignaturePadView _signature) => null;
    }

    /// <summary>
    /// Holds just a view model, so OnViewStarted can run without a real screen; IsRoot is false.
    /// </summary>
    public sealed class TestView : IView<Factory, eViewKind, DatabaseManager, LogManager, Guid>
    {
        public TestView(VM _vm) { ViewModel = _vm; }
        public VM ViewModel { get; }
        public bool IsRoot => false;
    }

    /// <summary>Each test gets a fresh factory, user, settings file and database.</summary>
    public abstract class AppTestBase : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test and calls Dispose after it, so each test gets
        /// its own Start and Stop.
        /// </summary>
        protected readonly TestFactory F = TestFactory.Start();
        /// <summary>
        /// Reads through the factory, so the first use creates the database manager.
        /// </summary>
        protected DatabaseManager Db => F.DatabaseManager;
        /// <summary>
        /// The singleton stays set to this stopped factory until the next test's Start replaces it.
        /// </summary>
        public void Dispose() => F.Stop();

        /// <summary>Opens the screen of _vm from _previous, as the navigation does (Init runs the initiator).</summary>
        protected TVm Open<TVm>(TVm _vm, VM _previous) where TVm : VM
        {
            // The base navigator's OnViewStarted gets a TestView wrapping the new view model,
            // together with the screen it was opened from.
            F.Navigator.OnViewStarted(new TestView(_vm), _vm, _previous);
            return _vm;
        }

        /// <summary>
        /// Polls until the condition holds, for example WaitFor(() =&gt; F.Ui.Idle), up to 20
        /// seconds.
        /// </summary>
        protected static void WaitFor(Func<bool> _condition)
        {
            // SpinUntil returns false on timeout without failing.
            SpinWait.SpinUntil(_condition, TimeSpan.FromSeconds(20));
            // The condition is checked once more, so a timeout fails with "timed out"; if it turns
            // true just after the timeout, the test passes.
            Assert.True(_condition(), "timed out");
        }

        /// <summary>
        /// Inserts the patient at once and returns it. Without an id a new GUID is used; the author
        /// is the current test user.
        /// </summary>
        protected Patient AddPatient(string _nom, eSyncStatus _status = eSyncStatus.Synced, Guid? _id = null)
        {
            // First name and birth date are fixed, so tests only vary the name, status and id.
            var patient = new Patient { PatientId = _id ?? Guid.NewGuid(), Nom = _nom, Prenom = "Anne", AuteurId = SettingsHelper.UserId, SyncStatus = _status, DateNaissance = new DateTime(1940, 3, 1) };
            Db.Insert(patient);
            return patient;
        }

        /// <summary>
        /// Adds a note for the patient, inserted at once and authored by the current test user.
        /// </summary>
        protected Evenement AddEvent(Guid _patientId, DateTime _dt, eSyncStatus _status = eSyncStatus.Synced, bool _pinned = false)
        {
            // The description embeds the date text, so notes made with different dates have
            // different descriptions.
            var evenement = new Evenement { EvenementId = Guid.NewGuid(), PatientId = _patientId, DateCreation = _dt, Type = eEvenementType.Note, Description = "note " + _dt, AuteurId = SettingsHelper.UserId, SyncStatus = _status, IsPinned = _pinned };
            Db.Insert(evenement);
            return evenement;
        }
    }
}
