// Job tests (set C): log in (remember me, forgotten password), home, settings and logout, logs,
// report and database dump, the network version (unpaid), and the jobs behind its gate: stopped
// without a purchase, working once the test itself records one on the billing stand-in.
using System;
using System.IO;
using System.Linq;
using Android.App;
using Plugin.InAppBilling;
using Xunit;
using Host = Selvolia.Examples.Program;

namespace Selvolia.Tests
{
    /// <summary>Helpers for set C. Purchases are forgotten before and after each test.</summary>
    public abstract class AppJobTestC : AppJobTest, IDisposable
    {
        protected const string NetworkVersionProduct = "selvolia.albusoins.vreseau";

        protected AppJobTestC() => InAppBillingTestHooks.ClearPurchases();

        public new void Dispose() { InAppBillingTestHooks.ClearPurchases(); base.Dispose(); }

        /// <summary>Each text is on the screen (the whole screen is shown otherwise).</summary>
        protected static void Shows(string _screen, params string[] _texts)
        {
            foreach (string text in _texts)
                Assert.True(_screen.Contains(text), $"not shown: {text}\n{_screen}");
        }

        /// <summary>An account registered from the login screen (client row 0: not a customer, 1: Albus customer); back on the login screen.</summary>
        protected static void Register(string _login, int _client = 0)
        {
            Do("dialog positive", "tap btSubscription", "item rvDataSource " + _client,
                "type edtFirstname Marie", "type edtLastname Durand", "type edtPhone 0612345678", "menu Suivant",
                "item rvDataSource 0", "type edtEmail " + _login, "type edtPassword " + Password, "type edtPasswordconfirm " + Password,
                "menu Terminer", "dialog OK");
        }

        /// <summary>Logs in from the login screen; the routine news on the home screen is dismissed.</summary>
        protected static string LogIn(string _login, bool _remember = false)
        {
            Do("type edtLogin " + _login, "type edtPassword " + Password, _remember ? "check cbRememberUser" : "screen", "tap btConnection");
            return AndroidHost.CurrentDialog != null ? Do("dialog J'ai compris") : Host.Screen();
        }

        /// <summary>The app closed and started again on the same device.</summary>
        protected static string Restart()
        {
            Selvolia.Medical.AlbuSoins.App.Factory.Singleton?.ResetDatabaseManager();
            AndroidHost.Reset();
            Host.Start(Path.Combine(AppContext.BaseDirectory, "Resources"));
            return Host.Screen();
        }

        /// <summary>Another device, new from the box (its own files), started: the disclaimer is shown.</summary>
        protected static string NewDevice()
        {
            string home = Path.Combine(Environment.GetEnvironmentVariable("HOME"), "device-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(home);
            Environment.SetEnvironmentVariable("HOME", home);
            Environment.SetEnvironmentVariable("ALBUSOINS_SETTINGS_FILE", Path.Combine(home, "settings.json"));
            return Restart();
        }

        /// <summary>The index of the first row of a list showing this text.</summary>
        protected static string Row(string _list, string _text)
        {
            string[] lines = Host.Screen().Split('\n');
            int start = Array.FindIndex(lines, l => l.Contains(" " + _list + " ("));
            string row = lines.Skip(start + 1).First(l => l.Contains("] ") && l.Contains(_text)).Trim();
            return $"item {_list} {row.Substring(1, row.IndexOf(']') - 1)}";
        }

        /// <summary>From the settings, five taps on the version open the report.</summary>
        protected static string OpenReport() => Do("tap flVersion", "tap flVersion", "tap flVersion", "tap flVersion", "tap flVersion");

        /// <summary>From the home screen, with no dialog open: a new patient saved, which opens the patient's timeline.</summary>
        protected static string NewPatient(string _lastName)
        {
            Do("tap btPatients", "tap btPatientForm", "tap fabCreate",
                "type edtLastname " + _lastName, "type edtFirstname Paul", "tap common_datetime_iv", "type date 12/05/1941", "dialog OK",
                "type edtSocialSecurityNumber 141057800608416", "menu Sauvegarder patient");
            while (AndroidHost.CurrentDialog is Dialog tutorial && tutorial.ButtonTexts.Count == 0)
                Do("back"); // the timeline's tutorial prompts
            return Host.Screen();
        }

        /// <summary>
        /// The test's own purchase on the billing stand-in, then the Android way to restore it: in the
        /// settings, log out and back in, and the home screen asks the store again.
        /// </summary>
        protected static string BuyAndRestore(string _login)
        {
            InAppBillingTestHooks.RecordPurchase(NetworkVersionProduct);
            Do("tap btSettings", "tap flDisconnect");
            return LogIn(_login, true);
        }
    }

    public class RememberMeAndForgottenPasswordJobTests : AppJobTestC
    {
        [Fact]
        public void RememberMe_RestartGoesStraightHome()
        {
            Register("c-remember@example.org");
            Shows(LogIn("c-remember@example.org", true), "== HomeActivity");
            Shows(Restart(), "== HomeActivity", "btPatients");
        }

        [Fact]
        public void ForgottenPassword_AnswersInADialog()
        {
            Register("c-forgot@example.org");
            Shows(Do("tap btFogottenPassword"), "dialog: Votre identifiant", "etRequestText");
            Shows(Do("type etRequestText c-forgot@example.org", "dialog OK"), "Nous vous avons envoyé un email contenant votre mot de passe");
        }
    }

    public class HomeScreenJobTests : AppJobTestC
    {
        [Fact]
        public void Home_ShowsItsButtonsAndOpensEach()
        {
            Register("c-home@example.org");
            string home = LogIn("c-home@example.org");
            Shows(home, "== HomeActivity : Accueil", "btPatients", "btSettings", "btShare (AppButton) \"Partager des patients\"", "\"Découvrir la version réseau\"");
            Shows(Do("tap btSettings"), "== SettingsActivity");
            Shows(Do("menu OK"), "== HomeActivity");
            Shows(Do("tap btPatients"), "== PatientsListActivity : Patients");
        }
    }

    public class SettingsAndLogoutJobTests : AppJobTestC
    {
        [Fact]
        public void Settings_EditsTheAuthor_ThenLogsOut()
        {
            Register("c-settings@example.org");
            LogIn("c-settings@example.org", true);
            Shows(Do("tap btSettings"), "etAuthorFirstname (AppCompatEditText) \"Marie\"", "etAuthorEmail (AppCompatEditText) \"c-settings@example.org\"", "AlbuSoins (version locale)");
            Shows(Do("type etAuthorPhone 06-bad", "menu OK"), "== SettingsActivity", "error");
            Shows(Do("type etAuthorPhone 0698765432", "menu OK"), "== HomeActivity");
            Shows(Do("tap btSettings"), "etAuthorPhone (AppCompatEditText) \"0698765432\"");
            Shows(Do("tap flDisconnect"), "== LoginActivityBase");
            Shows(Restart(), "== LoginActivityBase", "cbRememberUser (AppCompatCheckBox) unchecked");
        }
    }

    public class LogsJobTests : AppJobTestC
    {
        [Fact]
        public void Logs_ListThenOneLog()
        {
            Register("c-logs@example.org");
            LogIn("c-logs@example.org");
            Do("tap btSettings");
            OpenReport(); // the fifth tap also turns the in-app purchase logs on
            Do("back", "tap flNetworkVersion", "tap btTryNetworkVersion", "back");
            OpenReport();
            string logs = Do(Row("rvReport", "Journaux"));
            Shows(logs, "== DisplayLogsActivity : Journaux", "[0] ");
            Shows(Do(Row("rvErrorLogs", "BuyNetworkVersion")), "== DisplayLogActivity", "No payment can be made");
        }
    }

    public class ReportAndDumpJobTests : AppJobTestC
    {
        [Fact]
        public void Report_SendsTheDatabase_TheServerKeepsIt()
        {
            Register("c-report@example.org");
            LogIn("c-report@example.org");
            Do("tap btSettings");
            Shows(OpenReport(), "== ReportActivity : Rapport", "Nom | Durand Marie", "Identifiant | c-report@example.org", "Version | AlbuSoins (version locale)", "Patients | 0 (dont 0 supprimés)");
            Shows(Do(Row("rvReport", "Envoyer la base de données")), "dialog: Envoyer la base de données L'opération s'est terminée avec succès.");
            Shows(Do("dialog OK", Row("rvReport", "Restaurer la base de données")), "1 fichier(s) sauvegardé(s) pour cet utilisateur.");
            Do("dialog OK", "back", "tap flContactAssistance");
            Assert.Contains(AndroidHost.ExternalIntents, i => i.ToString().Contains("Durand Marie"));
        }
    }

    public class NetworkVersionPurchaseJobTests : AppJobTestC
    {
        [Fact]
        public void Unpaid_PurchaseFails_RestoreFindsNothing()
        {
            Register("c-buy@example.org");
            LogIn("c-buy@example.org");
            Shows(Do("tap btSettings", "tap flNetworkVersion"), "== NetworkVersionActivity : Version réseau", "btTryNetworkVersion");
            string tried = Do("tap btTryNetworkVersion");
            Assert.DoesNotContain("Félicitations", tried);
            Shows(Do("back"), "== SettingsActivity", "AlbuSoins (version locale)", "flNetworkVersion");
            Shows(Do("tap flDisconnect"), "== LoginActivityBase");
            Shows(LogIn("c-buy@example.org"), "== HomeActivity", "\"Découvrir la version réseau\"");
            Shows(Do("tap btSettings"), "AlbuSoins (version locale)");
        }
    }

    public class NetworkVersionGateJobTests : AppJobTestC
    {
        [Fact]
        public void WithoutPurchase_SyncShareReceiveExport_StopAtTheGate()
        {
            Register("c-gate@example.org");
            LogIn("c-gate@example.org", true);
            Shows(Do("tap btSettings", "tap flSync"), "== NetworkVersionActivity");
            Do("back", "menu OK", "tap btShare");
            Shows(Do("item rvDataSource 0"), "réservée à la version réseau de AlbuSoins");
            Shows(Do("dialog Retour", "item rvDataSource 1"), "réservée à la version réseau de AlbuSoins");
            Shows(Do("dialog Découvrir la version réseau"), "== NetworkVersionActivity");
            Restart();
            Shows(NewPatient("Martin"), "== TimelineActivity");
            Shows(Do("menu Exporter le dossier de soins"), "== NetworkVersionActivity");
            Shows(Do("back", "menu Partager"), "== NetworkVersionActivity");
        }
    }

    public class NetworkVersionFeaturesJobTests : AppJobTestC
    {
        [Fact]
        public void Paid_Sync_SendsThePatients()
        {
            Register("c-sync@example.org");
            LogIn("c-sync@example.org");
            Shows(BuyAndRestore("c-sync@example.org"), "\"Bienvenue dans AlbuSoins\"");
            Shows(Do("tap btSettings"), "AlbuSoins Réseau");
            Do("menu OK");
            NewPatient("Martin");
            Restart(); // remembered: the home screen
            Shows(Do("tap btSettings", "tap flSync"), "Les patients et leur dossier de soins ont été envoyés avec succès");
            NewDevice();
            Do("dialog positive");
            LogIn("c-sync@example.org");
            Shows(Do("tap btPatients"), "Martin Paul"); // another device gets it from the server
        }

        [Fact]
        public void Paid_ExportTimelineAsPdf()
        {
            Register("c-pdf@example.org");
            LogIn("c-pdf@example.org");
            BuyAndRestore("c-pdf@example.org");
            NewPatient("Martin");
            Do("tap btAddElement", "item rvElements 2", "item rvConstante 7", "type edtSingleValue 37.8", "menu Enregistrer");
            Shows(Do("menu Exporter le dossier de soins"), "== ExportTimelineInfoActivity");
            Shows(Do("tap flContinue"), "== ExportTimelineDateActivity");
            Shows(Do("tap flDateStart"), "== ExportTimelineSelectionActivity", "Température");
            Shows(Do("tap btExport"), "== TimelineActivity", "Téléchargement du dossier de soins terminé");
        }

        [Fact]
        public void Paid_SharePatientsByQrCode_AColleagueReceivesThem()
        {
            Register("c-share@example.org");
            LogIn("c-share@example.org");
            BuyAndRestore("c-share@example.org");
            NewPatient("Martin");
            Do("tap btAddElement", "item rvElements 2", "item rvConstante 7", "type edtSingleValue 37.8", "menu Enregistrer");
            Restart(); // remembered: the home screen
            Shows(Do("tap btShare", "item rvDataSource 0"), "== SharePatientActivity", "[0] Martin Paul");
            Shows(Do("item rvPatient 0", "tap fab"), "== DisplayQRCodeActivity : QR code", "ivwQRCodeImage", "btSendToNurse");
            Shows(Do("tap btSendToNurse", "type etRequestText c-receive@example.org", "dialog OK"), "E-mail envoyé avec succès à c-receive@example.org.");
            string mail = Mails.Last(m => m.StartsWith("c-receive@example.org: QR code "));
            string shareId = mail.Split(' ')[3];
            NewDevice(); // the colleague's
            Register("c-receive@example.org");
            LogIn("c-receive@example.org");
            BuyAndRestore("c-receive@example.org");
            Shows(Do("tap btShare", "item rvDataSource 1"), "== ReceivePatientIllustrationActivity", "scannez le QR code affiché par votre collègue");
            Shows(Do("tap btGo"), "== QrCodeScannerActivity");
            Shows(Do("scan " + shareId), "== ImportSharePatientActivity", "[0] Martin Paul");
            Shows(Do("item rvPatient 0", "tap fab"), "== PatientsListActivity", "Martin Paul");
            Shows(Do(Row("rvPatients", "Martin Paul")), "== TimelineActivity", "\"Martin Paul\"");
            Assert.True(((AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout)AndroidHost.FindView("swipeContainer")).PerformRefresh()); // pulled down
            Shows(Do("screen"), "Température : 37,8 °C", "par Durand Marie"); // the sharer's vital sign, under his name (not "inconnu")
            Do("menu Exporter le dossier de soins", "tap flContinue", "tap flDateStart");
            Shows(Do("tap btExport"), "Téléchargement du dossier de soins terminé");
            string pdf = File.ReadAllText(Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "Download", "Dossier de soins Martin Paul.pdf"), System.Text.Encoding.Latin1);
            Assert.Contains("Constante", pdf); // the sharer's vital sign is in the colleague's export
            Assert.DoesNotContain("du serveur", pdf);
        }

        [Fact]
        public void Paid_ImportPatientsFromTheServer()
        {
            Register("c-import@example.org", 1); // an Albus customer: the app offers the import
            LogIn("c-import@example.org");
            BuyAndRestore("c-import@example.org");
            NewPatient("Martin"); // sent to the server at once
            NewDevice();
            Do("dialog positive");
            LogIn("c-import@example.org");
            Shows(Do("tap btPatients"), "Martin Paul"); // with the network version, it comes by sync
            Shows(Do("tap btPatientForm", "tap fabImport"), "== ImportPatientActivity", "Aucun patient à importer");
            InAppBillingTestHooks.ClearPurchases(); // the subscription ends: a third device imports it itself
            NewDevice();
            Do("dialog positive");
            LogIn("c-import@example.org");
            Shows(Do("tap btPatients", "tap btPatientForm", "tap fabImport"), "== ImportPatientActivity", "[0] Martin Paul");
            // A selected patient that the search then hides is imported all the same.
            Assert.DoesNotContain("Martin Paul", Do("item rvPatient 0", "menu Rechercher", "type searchTextView durand"));
            Shows(Do("tap fab"), "== PatientsListActivity", "Martin Paul");
        }
    }
}
