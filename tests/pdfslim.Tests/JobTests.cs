/*
 * Tests drive the trimming dialog as a user would: they open a PDF in the shared engine, show the
 * form, set its controls and read the result back through form.CurrentMargin and the engine. Every
 * test uses the one TrimEngine.Instance, so the xUnit collection keeps them from running in
 * parallel, and each test must close the document before the next one opens. RunProgram instead
 * runs Program.Main from start to end, with a timer doing the user's part. ReadMargins then
 * reopens the saved file to check what was written. Margin values match the page's points in these
 * files, so the expected numbers come straight from the box coordinates.
 */
namespace pdfslim.Tests
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using Xunit;

    /// <summary>
    /// One test a job of the trimming dialog, then the rules they rest on. boxes.pdf has four
    /// 612 x 792 pt pages, each with a black box: page 1 at x 100..300, y 200..500; page 2 at
    /// 150..400, 100..600; page 3 at 50..250, 300..700 with its own CropBox [10 20 600 780]; page
    /// 4 at 0..200, 592..792, against the left and top edges. sizes.pdf has a 612 x 792 pt page,
    /// then a 300 x 400 pt one.
    /// </summary>
    [Collection("TrimEngine")]
    public class JobTests
    {
        const string Pdf = "boxes.pdf";
        /// <summary>
        /// One point is 1/72 inch. For example, a 285 pt top margin shows in the centimetre spin as
        /// 285 * 2.54 / 72 ≈ 10.054.
        /// </summary>
        const decimal CmPerPoint = 2.54m / 72;

        #region helpers
        static preview_frm Open(string file)
        {
            // PreviewBox.OnPaint reads Program.trimEngine, so it must be set before the form is
            // shown, or the preview draws no page.
            Program.trimEngine = TrimEngine.Instance;
            Program.trimEngine.OpenDocument(file);
            preview_frm form = new preview_frm();
            // Show is used rather than ShowDialog so the test keeps running. DoEvents lets queued
            // messages be handled before the test reads the controls.
            form.Show();
            Application.DoEvents();
            return form;
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // The search includes nested controls such as group boxes. An unknown name makes [0]
            // throw, so a renamed control fails the test here.
            return (T)form.Controls.Find(name, true)[0];
        }

        static void Close(Form form)
        {
            form.Close();
            form.Dispose();
            // The document is closed after the form is gone, so the next test's OpenDocument
            // starts from a closed engine.
            Program.trimEngine.CloseDocument();
        }

        static void Enter(Form form, string page)
        {
            TextBox box = Find<TextBox>(form, "curPage_txt");
            box.Text = page;
            // OnKeyDown is protected, so it is invoked by reflection. The call dispatches
            // virtually, so the form's Enter-key handling runs without the box needing focus.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        static void AssertMargin(Margin margin, int left, int right, int top, int bottom)
        {
            // Both sides are compared as arrays so a failure shows all four values. The order is
            // left, right, top, bottom, as in the Margin constructor, not the left, top, right,
            // bottom order of Margin.Set.
            Assert.Equal(new[] { left, right, top, bottom },
                new[] { margin.Left, margin.Right, margin.Top, margin.Bottom });
        }

        /// <summary>
        /// Runs the program on boxes.pdf as a user starts it; a timer on the dialog's thread
        /// does what the user does, then clicks the button.
        /// </summary>
        static void RunProgram(string input, string output, string button, Action<Form> before = null)
        {
            // Delete runs first so a later File.Exists reflects this run only. File.Delete does
            // not throw when the file is absent.
            File.Delete(output);
            using (Timer timer = new Timer { Interval = 200 })
            {
                // This is the Windows Forms timer, so Tick runs on the UI thread inside the
                // message loop that ShowDialog runs while Main waits.
                timer.Tick += (s, e) =>
                {
                    // Stop comes first so the user's steps run once, not again on every interval.
                    timer.Stop();
                    // The newest open form is the dialog that Main has just shown.
                    Form form = Application.OpenForms[Application.OpenForms.Count - 1];
                    if (before != null)
                        before(form);
                    Find<Button>(form, button).PerformClick();
                };
                timer.Start();
                // Main returns only after the clicked button closes the dialog. It writes output
                // only when the engine reports a trim and an open document.
                Program.Main(new[] { input, output });
            }
        }

        /// <summary>
        /// The margins that the file gives each page, read back through the engine.
        /// </summary>
        static Margin[] ReadMargins(string file)
        {
            TrimEngine engine = TrimEngine.Instance;
            engine.OpenDocument(file);
            Margin[] margins = new Margin[engine.PageCount];
            for (int i = 0; i < margins.Length; i++)
                margins[i] = engine.GetPageMargin(i + 1);
            engine.CloseDocument();
            return margins;
        }

        static bool RedNear(Bitmap bitmap, int x, int y)
        {
            // Three pixels around x are checked, clamped to the bitmap, because truncating a
            // scaled margin such as 93 * sx can land one pixel beside the drawn line. The
            // thresholds accept the red pen's colour.
            for (int i = Math.Max(0, x - 1); i <= Math.Min(bitmap.Width - 1, x + 1); i++)
            {
                Color c = bitmap.GetPixel(i, y);
                if (c.R > 200 && c.G < 80 && c.B < 80)
                    return true;
            }
            return false;
        }

        static Bitmap Preview(Form form)
        {
            PictureBox box = Find<PictureBox>(form, "preview_pic");
            Bitmap bitmap = new Bitmap(box.Width, box.Height);
            // DrawToBitmap goes through OnPaint, so the captured image includes the red margin
            // rectangle.
            box.DrawToBitmap(bitmap, new Rectangle(0, 0, box.Width, box.Height));
            return bitmap;
        }
        #endregion helpers

        #region jobs
        [Fact]
        public void Start_OpensOnPageOne()
        {
            preview_frm form = Open(Pdf);
            Assert.Equal("1", Find<TextBox>(form, "curPage_txt").Text);
            Assert.Equal(" of 4", Find<Label>(form, "pageMax_lbl").Text);
            Assert.True(Find<CheckBox>(form, "autotrim_chk").Checked);
            Assert.Equal("センチ", Find<ComboBox>(form, "units_cmb").Text);
            // The page measures 612 pt * 2.54 / 72 = 21.59 cm by 792 pt * 2.54 / 72 = 27.94 cm.
            Assert.Equal("ページサイズ:21.59  *  27.94 cm", Find<Label>(form, "pagesize_lbl").Text);
            Assert.NotNull(Program.trimEngine.PageBitmap);
            Close(form);
        }

        [Fact]
        public void Start_WithNoFileOrABrokenOne_DisablesControlsAndSavesNothing()
        {
            string broken = Path.GetFullPath("broken.pdf");
            File.WriteAllText(broken, "not a pdf");
            foreach (string input in new[] { null, broken })
            {
                bool disabled = false;
                // Apply is clicked before OK to show that even then nothing is saved without an
                // opened document.
                RunProgram(input, "none.pdf", "ok_btn", form =>
                {
                    disabled = !Find<CheckBox>(form, "autotrim_chk").Enabled &&
                        !Find<Button>(form, "next_btn").Enabled;
                    Find<Button>(form, "apply_btn").PerformClick();
                });
                Assert.True(disabled);
                Assert.False(File.Exists("none.pdf"));
            }
            // A file that is not a PDF leaves DocumentOpened false instead of throwing.
            Program.trimEngine.OpenDocument(broken);
            Assert.False(Program.trimEngine.DocumentOpened);
        }

        [Fact]
        public void Preview_ShowsPageAndMarginsAndFollowsChanges()
        {
            preview_frm form = Open(Pdf);
            TrimEngine engine = Program.trimEngine;
            Bitmap shown = Preview(form);
            // These scale factors map page pixels to box pixels, as OnPaint does. The row 442 from
            // the top is 792 − 442 = 350 pt from the bottom, which lies inside both page 1's box
            // (200..500) and page 2's box (100..600).
            float sx = (float)shown.Width / engine.PageWidth, sy = (float)shown.Height / engine.PageHeight;
            // Page 1's box centre is black; the left margin line is at 93 pt.
            Assert.Equal(Color.Black.ToArgb(), shown.GetPixel((int)(200 * sx), (int)(442 * sy)).ToArgb());
            Assert.True(RedNear(shown, (int)(93 * sx), (int)(442 * sy)));

            Find<CheckBox>(form, "autotrim_chk").Checked = false;
            Find<NumericUpDown>(form, "left_spin").Value = 2.54m;
            // 2.54 cm is 72 pt, so the left line moves from 93 to 72.
            Assert.True(RedNear(Preview(form), (int)(72 * sx), (int)(442 * sy)));

            Find<Button>(form, "next_btn").PerformClick();
            shown = Preview(form);
            // Page 2's box spans x 150..400, so x 270 is black and x 120 is white.
            Assert.Equal(Color.Black.ToArgb(), shown.GetPixel((int)(270 * sx), (int)(442 * sy)).ToArgb());
            Assert.Equal(Color.White.ToArgb(), shown.GetPixel((int)(120 * sx), (int)(442 * sy)).ToArgb());
            Close(form);

            // A page of another size is drawn at its own size.
            form = Open("sizes.pdf");
            Find<Button>(form, "next_btn").PerformClick();
            // 300 pt is 10.58 cm and 400 pt is 14.11 cm.
            Assert.Equal("ページサイズ:10.58  *  14.11 cm", Find<Label>(form, "pagesize_lbl").Text);
            Close(form);
        }

        [Fact]
        public void Navigation_ButtonsAndTypedPage()
        {
            preview_frm form = Open(Pdf);
            TextBox page = Find<TextBox>(form, "curPage_txt");
            string[] buttons = { "next_btn", "last_btn", "prev_btn", "first_btn" };
            string[] pages = { "2", "4", "3", "1" };
            for (int i = 0; i < buttons.Length; i++)
            {
                Find<Button>(form, buttons[i]).PerformClick();
                Assert.Equal(pages[i], page.Text);
                Assert.Equal(int.Parse(pages[i]), Program.trimEngine.CurrentPage);
            }
            // Only "3" is a page that exists. "5" is past the last page, and "0", "x" and "" are
            // not valid pages, so all of them leave page 3 in place.
            foreach (string typed in new[] { "3", "5", "0", "x", "" })
                Enter(form, typed);
            Assert.Equal("3", page.Text);
            Assert.Equal(3, Program.trimEngine.CurrentPage);
            Close(form);
        }

        [Fact]
        public void AutoMargins_AreTheBoxDistancesLessATenthOfAnInch()
        {
            preview_frm form = Open(Pdf);
            // Page 1: left 100 - 7, right 612 - 300 - 7, top 792 - 500 - 7, bottom 200 - 7.
            AssertMargin(form.CurrentMargin, 93, 305, 285, 193);
            Assert.Equal(285 * CmPerPoint, Find<NumericUpDown>(form, "top_spin").Value, 3);
            Assert.Equal(93 * CmPerPoint, Find<NumericUpDown>(form, "left_spin").Value, 3);
            // Page 3's own CropBox is not what auto trim finds.
            Enter(form, "3");
            // Page 3: 50 − 7 = 43, 612 − 250 − 7 = 355, 792 − 700 − 7 = 85, 300 − 7 = 293. The
            // CropBox [10 20 600 780] plays no part.
            AssertMargin(form.CurrentMargin, 43, 355, 85, 293);
            // Page 4's box is against the left and top edges: those margins stop at 0.
            Enter(form, "4");
            // Page 4: 0 − 7 and 792 − 792 − 7 stop at 0, while 612 − 200 − 7 = 405 and 592 − 7 =
            // 585.
            AssertMargin(form.CurrentMargin, 0, 405, 0, 585);
            Close(form);
        }

        [Fact]
        public void ManualMargins_TakenByHandAPairBeyondThePageRefused()
        {
            preview_frm form = Open(Pdf);
            Find<CheckBox>(form, "autotrim_chk").Checked = false;
            NumericUpDown left = Find<NumericUpDown>(form, "left_spin");
            NumericUpDown right = Find<NumericUpDown>(form, "right_spin");
            left.Value = 2.54m;
            right.Value = 15m;
            Assert.Equal(72, form.CurrentMargin.Left);
            // 15 cm is 15 * 72 / 2.54 ≈ 425.2 pt, which gives 425.
            Assert.Equal(425, form.CurrentMargin.Right);
            // 2.54 + 20 cm is wider than the 21.59 cm page.
            right.Value = 20m;
            Assert.Equal(15m, right.Value, 1);
            Assert.Equal(425, form.CurrentMargin.Right);

            Find<Button>(form, "zero_btn").PerformClick();
            AssertMargin(form.CurrentMargin, 0, 0, 0, 0);
            Close(form);
        }

        [Fact]
        public void Units_ConvertSpinsAndPageSize()
        {
            preview_frm form = Open(Pdf);
            Find<ComboBox>(form, "units_cmb").SelectedIndex = 1;
            Assert.Equal(285m / 72, Find<NumericUpDown>(form, "top_spin").Value, 3);
            Assert.Equal("ページサイズ:8.5  *  11 in", Find<Label>(form, "pagesize_lbl").Text);
            Find<ComboBox>(form, "units_cmb").SelectedIndex = 0;
            Assert.Equal(285 * CmPerPoint, Find<NumericUpDown>(form, "top_spin").Value, 3);
            Close(form);
        }

        [Fact]
        public void PagesToApplyTo_AllOrRangeNarrowedToOddOrEven()
        {
            preview_frm form = Open(Pdf);
            Find<CheckBox>(form, "autotrim_chk").Checked = false;
            NumericUpDown left = Find<NumericUpDown>(form, "left_spin");
            ComboBox evenOdd = Find<ComboBox>(form, "pageEvenOdd_cmb");
            // The value grows by 0.5 cm on each apply, so each step leaves a distinct margin that
            // shows which pages it reached. At 0.5, 1.0, 1.5, 2.5 cm that is 14, 28, 43 (42.52
            // rounded) and 71 (70.87 rounded).
            decimal value = 0;
            Action<int> apply = parity =>
            {
                evenOdd.SelectedIndex = parity;
                value += 0.5m;
                left.Value = value;
                Find<Button>(form, "apply_btn").PerformClick();
            };
            Func<string> lefts = () =>
            {
                string s = "";
                for (int page = 1; page <= 4; page++)
                    s += Program.trimEngine.GetPageMargin(page).Left + " ";
                return s.Trim();
            };

            Find<RadioButton>(form, "pageAll_rdo").Checked = true;
            // The parity index here is 1 and only pages 1 and 3 change, then index 2 changes pages
            // 2 and 4. Index 0 leaves the pages unfiltered.
            apply(1);
            Assert.Equal("14 0 14 0", lefts());
            apply(2);
            Assert.Equal("14 28 14 28", lefts());
            Find<RadioButton>(form, "pagePool_rdo").Checked = true;
            Find<TextBox>(form, "pageStart_txt").Text = "2";
            Find<TextBox>(form, "pageEnd_txt").Text = "3";
            apply(0);
            Assert.Equal("14 43 43 28", lefts());
            Find<TextBox>(form, "pageStart_txt").Text = "3";
            Find<TextBox>(form, "pageEnd_txt").Text = "2";
            // A start after the end selects no page, so the 2.0 cm value is applied nowhere.
            apply(0);
            Assert.Equal("14 43 43 28", lefts());
            // Pages past the last are left out; a box that is no number applies to none.
            Find<TextBox>(form, "pageEnd_txt").Text = "9";
            apply(0);
            Assert.Equal("14 43 71 71", lefts());
            Find<TextBox>(form, "pageStart_txt").Text = "x";
            apply(0);
            Assert.Equal("14 43 71 71", lefts());
            Close(form);
        }

        [Fact]
        public void Apply_AutoTrimsChosenPagesOnAWorker()
        {
            preview_frm form = Open(Pdf);
            Button ok = Find<Button>(form, "ok_btn");
            // Auto trim is on by default, so Apply starts the worker and the progress bar shows at
            // once.
            Find<Button>(form, "apply_btn").PerformClick();
            Assert.True(Find<ProgressBar>(form, "trimming_pb").Visible);
            DateTime end = DateTime.Now.AddSeconds(30);
            // The wait pumps messages because the worker's completion is handled on the UI thread,
            // and OK is enabled again only then. It gives up after 30 seconds.
            while (!ok.Enabled && DateTime.Now < end)
                Application.DoEvents();
            Assert.True(ok.Enabled);
            Assert.False(Find<ProgressBar>(form, "trimming_pb").Visible);
            // Page 2: 150 − 7, 612 − 400 − 7, 792 − 600 − 7, 100 − 7.
            AssertMargin(Program.trimEngine.GetPageMargin(2), 143, 205, 185, 93);
            Assert.True(Program.trimEngine.GetPageMargin(4).AutoTrimmed);
            Close(form);
        }

        [Fact]
        public void Ok_WritesThePdfCroppedToTheMargins()
        {
            string output = Path.GetFullPath("ok.pdf");
            RunProgram(Pdf, output, "ok_btn");
            Margin[] saved = ReadMargins(output);
            AssertMargin(saved[0], 93, 305, 285, 193);
            AssertMargin(saved[1], 143, 205, 185, 93);
            AssertMargin(saved[2], 43, 355, 85, 293);
            AssertMargin(saved[3], 0, 405, 0, 585);
        }

        [Fact]
        public void Cancel_HandsNoMarginToTheEngine()
        {
            string output = Path.GetFullPath("cancel.pdf");
            // Without an Apply the engine reports no trim, so Main writes nothing.
            RunProgram(Pdf, output, "cancel_btn");
            Assert.False(File.Exists(output));

            // After an Apply the file is written, with the margins that it had.
            RunProgram(Pdf, output, "cancel_btn", form =>
            {
                Find<CheckBox>(form, "autotrim_chk").Checked = false;
                Find<NumericUpDown>(form, "left_spin").Value = 1m;
                Find<Button>(form, "apply_btn").PerformClick();
            });
            Margin[] saved = ReadMargins(output);
            AssertMargin(saved[0], 0, 0, 0, 0);
            // Page 3's CropBox [10 20 600 780] gives left 10, right 612 − 600 = 12, top 792 − 780
            // = 12 and bottom 20. The 1 cm typed before Apply is not saved.
            AssertMargin(saved[2], 10, 12, 12, 20);
        }
        #endregion jobs

        #region rules
        [Fact]
        public void Constrain_SetsAllToTheSmallestAndLinksThem()
        {
            preview_frm form = Open(Pdf);
            Find<CheckBox>(form, "autotrim_chk").Checked = false;
            Find<CheckBox>(form, "constrain_chk").Checked = true;
            // The smallest of 93, 305, 285 and 193 is 93.
            AssertMargin(form.CurrentMargin, 93, 93, 93, 93);
            Find<NumericUpDown>(form, "top_spin").Value = 2.54m;
            // With the margins linked, setting top to 2.54 cm (72 pt) sets all four sides.
            AssertMargin(form.CurrentMargin, 72, 72, 72, 72);
            Close(form);
        }

        [Fact]
        public void Revert_BringsBackTheFileMargins()
        {
            preview_frm form = Open(Pdf);
            Find<CheckBox>(form, "autotrim_chk").Checked = false;
            Enter(form, "3");
            AssertMargin(form.CurrentMargin, 10, 12, 12, 20);
            Find<Button>(form, "zero_btn").PerformClick();
            Find<Button>(form, "revert_btn").PerformClick();
            AssertMargin(form.CurrentMargin, 10, 12, 12, 20);
            // 12 pt is 12 * 2.54 / 72 ≈ 0.423 cm.
            Assert.Equal(12 * CmPerPoint, Find<NumericUpDown>(form, "top_spin").Value, 3);
            Assert.Equal(20 * CmPerPoint, Find<NumericUpDown>(form, "bottom_spin").Value, 3);
            Close(form);
        }
        #endregion rules
    }
}
