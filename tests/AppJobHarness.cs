// Test support for the app's jobs: a device (the host example on the Android stand-in) and the
// server stand-in on loopback, both as the program joins them; each test starts from a new device.
using System;
using System.IO;
using System.Linq;
using AlbuSoinsServer;
using Android.App;
using Xunit;
using Host = Selvolia.Examples.Program;

namespace Selvolia.Tests
{
    /// <summary>The device and the factory are process-wide: the job tests run one at a time.</summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class AppJobCollection { public const string Name = "App jobs"; }

    /// <summary>
    /// Every job test class inherits this collection, so the tests run one at a time: they share
    /// the server, the environment variables and the app's factory singleton.
    /// </summary>
    [Collection(AppJobCollection.Name)]
    public abstract class AppJobTest : IDisposable
    {
        /// <summary>
        /// The server is started once, on first use of the class, and shared by every job test; the
        /// static initializer blocks on the start task because it cannot await. Since its accounts
        /// and mails outlive each test, every test registers its own login.
        /// </summary>
        static readonly RunningServer server = Program.StartAsync(0).GetAwaiter().GetResult();
        protected const string Password = "Secret#123";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own folder; the "N"
        /// format gives 32 hex digits with no hyphens.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "selvolia-job-" + Guid.NewGuid().ToString("N"));

        protected AppJobTest()
        {
            // The folder must exist before HOME and the settings file are pointed into it, because
            // the device's files are looked up under HOME.
            Directory.CreateDirectory(root);
            Environment.SetEnvironmentVariable("HOME", root);
            Environment.SetEnvironmentVariable("ALBUSOINS_SETTINGS_FILE", Path.Combine(root, "settings.json"));
            Environment.SetEnvironmentVariable("ALBUSOINS_SERVER_URL", server.Address.ToString().TrimEnd('/'));
            // This drops the database manager the previous test left behind. The null check covers
            // the first test, when no factory exists yet.
            Selvolia.Medical.AlbuSoins.App.Factory.Singleton?.ResetDatabaseManager();
            // The release also runs when there is no singleton at all, because a null reference
            // fails the type test.
            if (!(Selvolia.Medical.AlbuSoins.App.Factory.Singleton is Selvolia.Medical.AlbuSoins.App.Droid.DroidFactory))
                TestFactory.Release();
            // The host is reset and started only after the environment points at this test's
            // folder and the shared server. Resources are read from the folder the test assembly
            // runs in.
            AndroidHost.Reset();
            Host.Start(Path.Combine(AppContext.BaseDirectory, "Resources"));
        }

        public void Dispose()
        {
            // This runs in the same order as the constructor's reset. A delete that fails with an
            // IOException is ignored so that the test's own result stands; other exceptions still
            // fail it.
            Selvolia.Medical.AlbuSoins.App.Factory.Singleton?.ResetDatabaseManager();
            AndroidHost.Reset();
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        /// <summary>Types the commands as a user would at the host, then gives the screen.</summary>
        protected static string Do(params string[] _commands)
        {
            // Each command must answer with an empty string; any other answer fails the test and
            // shows that answer. With no commands, Do only returns the current screen.
            foreach (string command in _commands)
                Assert.Equal("", Host.Command(command));
            return Host.Screen();
        }

        /// <summary>
        /// This is the short type name of the current activity, or null when no activity is
        /// running.
        /// </summary>
        protected static string Activity => AndroidHost.Current?.GetType().Name;

        /// <summary>The mails the server stand-in printed instead of sending them.</summary>
        protected static System.Collections.Generic.List<string> Mails => server.State.Mails;

        /// <summary>A new account, registered from the login screen, then logged in: the home screen.</summary>
        protected static string RegisterAndLogIn(string _login)
        {
            // The leading "dialog positive" dismisses the dialog a new device opens with. The
            // closing "dialog OK" leaves the user back on the login screen, which the log-in step
            // below needs.
            Do("dialog positive", "tap btSubscription", "item rvDataSource 0",
                "type edtFirstname Marie", "type edtLastname Durand", "type edtPhone 0612345678", "menu Suivant",
                "item rvDataSource 0", "type edtEmail " + _login, "type edtPassword " + Password, "type edtPasswordconfirm " + Password,
                "menu Terminer", "dialog OK");
            return Do("type edtLogin " + _login, "type edtPassword " + Password, "tap btConnection");
        }

        /// <summary>From the home screen: a new patient saved, which opens the patient's timeline.</summary>
        protected static string CreatePatient(string _lastName)
        {
            // The leading "dialog positive" answers the dialog shown on the home screen after
            // logging in. The date is always typed with slashes, whatever the culture, which the
            // de-DE test relies on.
            return Do("dialog positive", "tap btPatients", "tap btPatientForm", "tap fabCreate",
                "type edtLastname " + _lastName, "type edtFirstname Paul", "tap common_datetime_iv", "type date 12/05/1941", "dialog OK",
                "type edtSocialSecurityNumber 141057800608416", "menu Sauvegarder patient");
        }
    }

    public class LogInAndRegisterJobTests : AppJobTest
    {
        [Fact]
        public void Register_ThenLogIn_OpensHome()
        {
            string home = RegisterAndLogIn("job-register@example.org");
            Assert.Equal("HomeActivity", Activity);
            Assert.Contains("btPatients", home);
        }

        [Fact]
        public void LogIn_WrongPassword_StaysOnLoginWithTheRefusal()
        {
            RegisterAndLogIn("job-wrong@example.org");
            // Here "back" leaves the home screen, and the reset and start give a new run. Without
            // "remember me", that run opens on the login screen.
            Do("back");
            AndroidHost.Reset();
            Host.Start(Path.Combine(AppContext.BaseDirectory, "Resources"));
            string screen = Do("type edtLogin job-wrong@example.org", "type edtPassword Wrong#123", "tap btConnection");
            Assert.Equal("LoginActivityBase", Activity);
            Assert.Contains("dialog:", screen);
        }
    }

    public class PatientJobTests : AppJobTest
    {
        [Fact]
        public void CreatePatient_EmptyLastNameRefused_ThenSavedOpensTimeline()
        {
            RegisterAndLogIn("job-patient@example.org");
            string form = Do("dialog positive", "tap btPatients", "tap btPatientForm", "tap fabCreate", "menu Sauvegarder patient");
            Assert.Contains("error \"Le nom du patient n'est pas renseigné\"", form);
            string timeline = Do("type edtLastname Martin", "type edtFirstname Paul", "tap common_datetime_iv", "type date 12/05/1941", "dialog OK",
                "type edtSocialSecurityNumber 141057800608416", "menu Sauvegarder patient");
            Assert.Equal("TimelineActivity", Activity);
            Assert.Contains("\"Martin Paul\"", timeline);
        }

        [Fact]
        public void CreatePatient_OnADeviceWhoseDatesUseDots_IsSaved()
        {
            RegisterAndLogIn("job-patient-de@example.org");
            // Both the thread's culture and the default culture of new threads are set to German,
            // so the app formats dates with dots while the date is still typed as 12/05/1941.
            System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            CreatePatient("Martin");
            Assert.Equal("TimelineActivity", Activity);
        }

        [Fact]
        public void AddVitalSign_ShowsOnTheTimeline()
        {
            RegisterAndLogIn("job-vital@example.org");
            CreatePatient("Martin");
            // Row 2 of the elements and row 7 of the vital signs select the temperature. The typed
            // "37.8" is shown as "37,8", with a comma.
            string timeline = Do("tap btAddElement", "item rvElements 2", "item rvConstante 7", "type edtSingleValue 37.8", "menu Enregistrer");
            Assert.Equal("TimelineActivity", Activity);
            Assert.Contains("Température : 37,8 °C", timeline);
        }
    }
}
