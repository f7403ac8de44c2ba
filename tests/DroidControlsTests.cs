/*
 * Checks the behaviour of custom Android controls on AndroidHost. A static initializer writes
 * layout XML once into a temporary Resources folder. Each test calls Screen, which resets the
 * host, registers that folder with TestResource and inflates the t_controls layout in a new
 * Activity; Find then looks controls up by their id names. Input goes through AndroidHost.Type,
 * Backspace and PickItem, and the tests read back Text, Value, visibility and listener calls. One
 * test edits the shared layout file and puts it back before it ends.
 */
using System;
using System.IO;
using Android.App;
using Android.Views;
using Android.Widget;
using Selvolia.Mobile.Common.Droid;
using Xunit;

namespace Selvolia.Tests
{
    /// <summary>The rules of 010's own controls, run on the Android stand-in with layouts written here.</summary>
    [Collection("Android")]
    public class DroidControlsTests
    {
        /// <summary>The app's Resource class for these tests: only their own layout.</summary>
        public static class TestResource
        {
            /// <summary>
            /// Screen passes this class to UseResources so the host can pair the t_controls layout
            /// file with this id and inflate it by number.
            /// </summary>
            public static class Layout { public const int t_controls = 0x7f990001; }
        }

        /// <summary>
        /// The app namespace carries custom attributes such as mask on SpacedEditText.
        /// </summary>
        const string Ns = "xmlns:android=\"http://schemas.android.com/apk/res/android\" xmlns:app=\"http://schemas.android.com/apk/res-auto\"";

        /// <summary>
        /// Written once when the class is first used and shared by every test here. The folder is
        /// not deleted afterwards.
        /// </summary>
        static readonly string Folder = WriteLayouts();

        static string WriteLayouts()
        {
            // A unique temp folder ending in Resources with a layout subfolder; each layout is a
            // file named after its resource name.
            var folder = Path.Combine(Path.GetTempPath(), "droid-controls-tests-" + Guid.NewGuid().ToString("N"), "Resources");
            Directory.CreateDirectory(Path.Combine(folder, "layout"));
            void Write(string name, string body) => File.WriteAllText(Path.Combine(folder, "layout", name + ".xml"), body);
            // Inner layout with a text input layout, delete icon and select icon. The
            // SelectionEditText test finds common_selection_til and DeleteImageView inside the
            // control, so that control is built from this layout.
            Write("common_selection_edittext", $@"<merge {Ns}>
  <com.google.android.material.textfield.TextInputLayout android:id=""@+id/common_selection_til"">
    <Selvolia.Mobile.Common.Droid.AppEditText android:id=""@+id/common_selection_et"" />
  </com.google.android.material.textfield.TextInputLayout>
  <ImageView android:id=""@+id/common_selection_delete"" />
  <ImageView android:id=""@+id/common_selection_select"" />
</merge>");
            // No delete icon in this inner layout, which matches SpinnerEditText.DeleteImageView
            // being null.
            Write("common_selection_spinner", $@"<merge {Ns}>
  <Selvolia.Mobile.Common.Droid.AppEditText android:id=""@+id/common_selection_et"" />
  <ImageView android:id=""@+id/common_selection_select"" />
  <Spinner android:id=""@+id/common_selection_spinner"" />
</merge>");
            // The mask "00 00 00 00 00" gives ten digit slots in five pairs. SpacedEditText is
            // named with the lower-case namespace spelling, and the test still finds it as that
            // type.
            Write("t_controls", $@"<LinearLayout {Ns} android:layout_width=""match_parent"">
  <selvolia.mobile.common.droid.SpacedEditText android:id=""@+id/etPhone"" app:mask=""00 00 00 00 00"" />
  <Selvolia.Mobile.Common.Droid.TimeEditText android:id=""@+id/etTime"" />
  <Selvolia.Mobile.Common.Droid.SelectionEditText android:id=""@+id/setCabinets"" android:hint=""cancel"" />
  <Selvolia.Mobile.Common.Droid.SpinnerEditText android:id=""@+id/setKind"" />
  <Selvolia.Mobile.Common.Droid.SpinnerReselectable android:id=""@+id/spReselect"" />
</LinearLayout>");
            return folder;
        }

        static View Screen()
        {
            // Reset first so no host state from an earlier test carries over before the resources
            // are registered again.
            AndroidHost.Reset();
            AndroidHost.UseResources(Folder, typeof(TestResource));
            // Inflated without a parent and not attached, giving the bare LinearLayout as the
            // screen root.
            return LayoutInflater.From(new Activity()).Inflate(TestResource.Layout.t_controls, null, false);
        }

        /// <summary>
        /// IdOf turns a layout id name such as "etPhone" into the number FindViewById expects.
        /// </summary>
        static T Find<T>(View root, string id) where T : View => root.FindViewById<T>(AndroidHost.IdOf(id));

        [Fact]
        public void SpacedEditText_TypedDigits_FollowTheMaskAndValueKeepsTheDigitsOnly()
        {
            var phone = Find<SpacedEditText>(Screen(), "etPhone");
            // Twelve digits are typed but the mask has room for ten, so the last two are dropped.
            // Type returns true when the control took the input.
            Assert.True(AndroidHost.Type(phone, "061234567899"));
            Assert.Equal("06 12 34 56 78", phone.Text);
            Assert.Equal("0612345678", phone.Value);
            // The cursor is left at the end of the formatted text.
            Assert.Equal(phone.Text.Length, phone.SelectionStart);

            // The first backspace removes 8 and the second removes 7; the space before 7 goes with
            // it.
            AndroidHost.Backspace(phone);
            AndroidHost.Backspace(phone);
            Assert.Equal("06 12 34 56", phone.Text);
            Assert.Equal("06123456", phone.Value);
        }

        [Fact]
        public void SpacedEditText_ValueSetByCode_IsShownWithTheMaskAndRaisesOnValueChanged()
        {
            var phone = Find<SpacedEditText>(Screen(), "etPhone");
            var changes = 0;
            phone.OnValueChanged += (s, e) => changes++;
            phone.Value = "0102030405";
            Assert.Equal("01 02 03 04 05", phone.Text);
            Assert.Equal("0102030405", phone.Value);
            // One code assignment raises exactly one change event.
            Assert.Equal(1, changes);
        }

        [Fact]
        public void SpacedEditText_DeletingTheSpaceBeforeTheCursor_RemovesTheDigitBeforeIt()
        {
            var phone = Find<SpacedEditText>(Screen(), "etPhone");
            AndroidHost.Type(phone, "0612");
            Assert.Equal("06 12", phone.Text);
            // Position 3 is just after the space in "06 12". Backspace there removes the 6 before
            // the space, and the digits 0, 1, 2 are regrouped as "01 2".
            phone.SetSelection(3);
            AndroidHost.Backspace(phone);
            Assert.Equal("01 2", phone.Text);
            Assert.Equal("012", phone.Value);
        }

        [Fact]
        public void SpacedEditText_WithoutMaskInTheLayout_CannotBeInflated()
        {
            // This test rewrites the shared layout file; the finally block restores it so later
            // tests inflate normally. Tests in one xUnit collection run one at a time, so no other
            // test here sees the edit.
            var file = Path.Combine(Folder, "layout", "t_controls.xml");
            var text = File.ReadAllText(file);
            try
            {
                File.WriteAllText(file, text.Replace(@" app:mask=""00 00 00 00 00""", ""));
                var e = Assert.Throws<InflateException>(() => Screen());
                // The inflate error names the missing mask attribute.
                Assert.Contains("mask", e.Message);
            }
            finally { File.WriteAllText(file, text); }
        }

        [Fact]
        public void TimeEditText_FourDigits_AreCappedToAValidTimeAndFormatted()
        {
            var time = Find<TimeEditText>(Screen(), "etTime");
            Assert.Equal("hh:mm", time.Hint);
            // "2975": hours 29 are capped to 23 and minutes 75 to 59, giving "23:59".
            AndroidHost.Type(time, "2975");
            Assert.Equal("23:59", time.Text);
            Assert.Equal("23:59", time.Value);

            // A single digit stays unformatted and Value is null until there is a full time.
            // Appending "05" gives "705", still shown as typed.
            AndroidHost.Type(time, "7");
            Assert.Equal("7", time.Text);
            Assert.Null(time.Value);
            AndroidHost.Type(time, "05", replace: false);
            Assert.Equal("705", time.Text);
            // Four digits "0705" form the time "07:05".
            AndroidHost.Type(time, "0705");
            Assert.Equal("07:05", time.Value);

            // A value set by code is capped the same way: minutes 61 become 59.
            time.Value = "1261";
            Assert.Equal("12:59", time.Text);
        }

        [Fact]
        public void TimeEditText_KeepsDigitsOnly()
        {
            var time = Find<TimeEditText>(Screen(), "etTime");
            // Letters and the typed colon are dropped, leaving "1230", which is formatted as
            // "12:30".
            AndroidHost.Type(time, "1a2:3b0");
            Assert.Equal("12:30", time.Value);
        }

        [Fact]
        public void SelectionEditText_ReadOnly_HidesItsIconsAndCollapsesWhileEmpty()
        {
            var selection = Find<SelectionEditText>(Screen(), "setCabinets");
            // The layout's hint "cancel" appears as "Annuler" on the inner text input layout. The
            // cursor is hidden from the start.
            Assert.Equal("Annuler", selection.FindViewById<Google.Android.Material.TextField.TextInputLayout>(AndroidHost.IdOf("common_selection_til")).Hint);
            Assert.False(selection.EditText.CursorVisible);

            // Read-only hides both icons, and the whole control is Gone while its text is empty.
            selection.ReadOnly = true;
            Assert.True(selection.EditText.ReadOnly);
            Assert.Equal(ViewStates.Gone, selection.DeleteImageView.Visibility);
            Assert.Equal(ViewStates.Gone, selection.SelectionImageView.Visibility);
            Assert.Equal(ViewStates.Gone, selection.Visibility);
            // Type returns false because the read-only text box refuses input.
            Assert.False(AndroidHost.Type(selection.EditText, "x"));

            // While read-only, the control shows when it has text and hides again when the text is
            // cleared.
            selection.EditText.Text = "Cabinet Dupont";
            Assert.Equal(ViewStates.Visible, selection.Visibility);
            selection.EditText.Text = "";
            Assert.Equal(ViewStates.Gone, selection.Visibility);

            // Once editable, the control and its delete icon show even with empty text, and typing
            // is accepted.
            selection.ReadOnly = false;
            Assert.Equal(ViewStates.Visible, selection.Visibility);
            Assert.Equal(ViewStates.Visible, selection.DeleteImageView.Visibility);
            selection.EditText.Text = "";
            Assert.Equal(ViewStates.Visible, selection.Visibility);
            Assert.True(AndroidHost.Type(selection.EditText, "Cabinet"));
        }

        [Fact]
        public void SpinnerEditText_ReadOnly_DisablesTheDropDownAndHasNoDeleteIcon()
        {
            var spinner = Find<SpinnerEditText>(Screen(), "setKind");
            // No delete icon, as the spinner's inner layout has none.
            Assert.Null(spinner.DeleteImageView);
            spinner.EditText.Text = "Infirmier";
            // Read-only disables the drop-down and hides the select icon; editable again enables
            // it.
            spinner.ReadOnly = true;
            Assert.False(spinner.Spinner.Enabled);
            Assert.Equal(ViewStates.Gone, spinner.SelectionImageView.Visibility);
            spinner.ReadOnly = false;
            Assert.True(spinner.Spinner.Enabled);
        }

        /// <summary>
        /// Derives from Java.Lang.Object so it can implement the Java listener interface; it
        /// records each selected position.
        /// </summary>
        sealed class Listener : Java.Lang.Object, AdapterView.IOnItemSelectedListener
        {
            public System.Collections.Generic.List<int> Positions { get; } = new System.Collections.Generic.List<int>();
            public void OnItemSelected(AdapterView parent, View view, int position, long id) => Positions.Add(position);
            public void OnNothingSelected(AdapterView parent) { }
        }

        [Fact]
        public void SpinnerReselectable_PickingTheSelectedItemAgain_IsReportedAgain()
        {
            var root = Screen();
            var spinner = Find<SpinnerReselectable>(root, "spReselect");
            var listener = new Listener();
            spinner.OnItemSelectedListener = listener;
            // Setting the adapter queues an initial selection of position 0, which RunPending
            // delivers.
            spinner.Adapter = new BaseSpinnerAdapter(LayoutInflater.From(root.Context), new[] { "Matin", "Midi", "Soir" });
            AndroidHost.RunPending();
            Assert.Equal(new[] { 0 }, listener.Positions);

            // A plain Android Spinner reports picking the current item only once; this one reports
            // both picks of position 2.
            AndroidHost.PickItem(spinner, 2);
            AndroidHost.PickItem(spinner, 2);
            Assert.Equal(new[] { 0, 2, 2 }, listener.Positions);
            Assert.Equal("Soir", ((TextView)spinner.SelectedView).Text);
        }

        [Fact]
        public void SwipeLayout_TogglesOnlyWhileSwipeIsEnabled()
        {
            // A new row starts closed and Toggle opens it.
            var row = new SwipeLayout(new Activity());
            row.Toggle();
            Assert.True(row.IsOpen);
            // Disabling swipe closes an open row.
            row.SwipeEnabled = false;
            Assert.False(row.IsOpen);
            // While swipe is disabled, even Toggle(true) leaves it closed.
            row.Toggle(true);
            Assert.False(row.IsOpen);
        }

        /// <summary>
        /// Five rows: a lower-case name, an upper-case one, an empty string and an accented one.
        /// </summary>
        sealed class Letters : IStickyIndexAdapter
        {
            readonly string[] names = { "alice", "Albert", "Bruno", "", "Chloé" };
            public int ItemCount => names.Length;
            public string GetSectionText(int pos) => names[pos];
            public string GetFastScrollBubleText(int pos) => names[pos];
        }

        [Fact]
        public void StickyIndex_HasTheUpperCaseInitialOfEachRow()
        {
            // One character per row: "alice" and "Albert" give A, "Bruno" gives B, the empty row
            // gives a space and "Chloé" gives C.
            Assert.Equal("AAB C", new string(StickyIndex.GenerateData(new Letters())));
        }
    }
}
