/*
 * Runs a trimming dialog over the shared Program.trimEngine. Loading shows page 1, and the four
 * margin spinners edit currentMargin, which is kept in the engine's pixel units but shown in
 * centimetres or inches. The apply button builds a list of page numbers and hands it to the
 * engine, either on a background thread for auto-trim or directly with the current margin. OK
 * applies any unapplied change first; if a trim thread is still alive it records
 * PendingTask.SaveAndExit so that a later CompletedTrim call saves and closes, otherwise it saves
 * and closes at once. Closing the form stops a live trim thread and detaches the engine.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

namespace pdfslim
{
	public partial class preview_frm : Form
	{
		private TrimEngine engine;
		/// <summary>
		/// Set only by apply_btn_Click in auto-trim mode; its IsAlive state gates the apply button,
		/// OK and StopTrimming.
		/// </summary>
		private Thread trimmingThread;
		/// <summary>
		/// Read by CompletedTrim, where only SaveAndExit leads to any action.
		/// </summary>
		private PendingTask pending;
		/// <summary>
		/// Margins in pixels, stored as whole numbers; the spinners show the same values converted
		/// to the selected unit.
		/// </summary>
		private Margin   currentMargin;
		/// <summary>
		/// One centimetre in inches, 1 / 2.54.
		/// </summary>
		private const float INCH_PER_CENTIMETER = 0.39370078f;

		/// <summary>
		/// TotalProgress starts at the full 100; ok_btn_Click lowers it to 90 so that a trim plus
		/// the closing save at 90..100 share one progress scale.
		/// </summary>
		public preview_frm()
		{
			InitializeComponent();

			currentMargin = new Margin();
			engine = Program.trimEngine;

			engine.TotalProgress = 100;
			engine.Parent = this;
			preview_pic.Parent = this;
		}

		/// <summary>
		/// With no open document the controls stay disabled. A document with no pages is closed and
		/// the form stays inert.
		/// </summary>
		private void preview_frm_Load(object sender, EventArgs e)
		{
			if (engine.DocumentOpened)
			{
				if (engine.PageCount < 1)
				{
					engine.CloseDocument();
					return;
				}

				GotoPage(1);

				autotrim_chk.Enabled = true;
				// The designer leaves this box unchecked, so checking it fires
				// autotrim_chk_CheckedChanged and reloads the preview in auto-trim mode.
				autotrim_chk.Checked = true;
				pagePool_rdo.Enabled = true;
				pageAll_rdo.Checked = true;
				pageMax_lbl.Text = " of " + engine.PageCount.ToString();

				// Selecting an index fires units_cmb_SelectedIndexChanged, which fills the
				// spinners and the page size label.
				units_cmb.SelectedIndex = 0;
				pageEvenOdd_cmb.SelectedIndex = 0;
			};
		}

		/// <summary>
		/// The new value is converted to pixels and checked against the page size. In constrain
		/// mode all four sides are checked at that value and the other spinners are set to match. A
		/// rejected value is put back from currentMargin. For example, if PageDPI were 72, 2.0 cm
		/// becomes 2.0 * 72 * 0.3937 ≈ 56.7, which Convert.ToInt32 stores as 57.
		/// </summary>
		private void top_spin_ValueChanged(object sender, EventArgs e)
		{
			bool Validate = true;
			double Val = UnitToPixels(top_spin.Value);

			if (constrain_chk.Checked)
			{
				Validate = ValidateMargins(Val, Val, Val, Val);
				if (Validate)
					SetConstrainMargin(top_spin.Value);
			}
			else
			{
				Validate = ValidateMargins(currentMargin.Left, currentMargin.Right,Val,currentMargin.Bottom);
			}

			if (! Validate)
			{
				top_spin.Value = PixelToUnits(currentMargin.Top);
				return;
			}

			UpdateDirtyStatus();
			currentMargin.Top = Convert.ToInt32(Val);
			UpdatePagePreview();
		}

		/// <summary>
		/// Same steps as top_spin_ValueChanged, applied to the bottom margin.
		/// </summary>
		private void bottom_spin_ValueChanged(object sender, EventArgs e)
		{
			bool Validate = true ;
			double Val = UnitToPixels(bottom_spin.Value);

			if (constrain_chk.Checked)
			{
				Validate = ValidateMargins(Val, Val, Val, Val);
				if (Validate)
					SetConstrainMargin(bottom_spin.Value);
			}
			else
			{
				Validate = ValidateMargins(currentMargin.Left, currentMargin.Right, currentMargin.Top, Val);
			}

			if (! Validate)
			{
				bottom_spin.Value = PixelToUnits(currentMargin.Bottom);
				return;
			}

			UpdateDirtyStatus();
			currentMargin.Bottom = Convert.ToInt32(Val);
			UpdatePagePreview();
		}

		/// <summary>
		/// Same steps as top_spin_ValueChanged, applied to the left margin.
		/// </summary>
		private void left_spin_ValueChanged(object sender, EventArgs e)
		{
			bool Validate = true;
			double Val = UnitToPixels(left_spin.Value);

			if (constrain_chk.Checked)
			{
				Validate = ValidateMargins(Val, Val, Val, Val);

				if (Validate)
					SetConstrainMargin(left_spin.Value);
			}
			else
			{
				Validate = ValidateMargins(Val, currentMargin.Right, currentMargin.Top, currentMargin.Bottom);

			}
			
			if (! Validate)
			{
				left_spin.Value = PixelToUnits(currentMargin.Left);
				return;
			}

			UpdateDirtyStatus();
			currentMargin.Left = Convert.ToInt32(Val);
			UpdatePagePreview();
		}

		/// <summary>
		/// Same steps as top_spin_ValueChanged, applied to the right margin.
		/// </summary>
		private void right_spin_ValueChanged(object sender, EventArgs e)
		{
			bool Validate = true;
			double Val = UnitToPixels(right_spin.Value);

			if (constrain_chk.Checked)
			{
				Validate = ValidateMargins(Val, Val, Val, Val);

				if (Validate)
					SetConstrainMargin(right_spin.Value);
			}
			else
			{
				Validate = ValidateMargins(currentMargin.Left, Val, currentMargin.Top, currentMargin.Bottom);
			}
			
			if (! Validate)
			{
				right_spin.Value = PixelToUnits(currentMargin.Right);
				return;
			}

			UpdateDirtyStatus();
			currentMargin.Right = Convert.ToInt32(Val);

			UpdatePagePreview();
		}

		private void first_btn_Click(object sender, EventArgs e)
		{
			GotoPage(1);

		}

		/// <summary>
		/// The bounds checks keep the page number within 1..PageCount.
		/// </summary>
		private void prev_btn_Click(object sender, EventArgs e)
		{
			if (engine.CurrentPage > 1)
			{
				GotoPage(engine.CurrentPage - 1);
			}
		}

		private void next_btn_Click(object sender, EventArgs e)
		{
			if (engine.CurrentPage < engine.PageCount)
			{
				GotoPage(engine.CurrentPage + 1);
			}
		}

		private void last_btn_Click(object sender, EventArgs e)
		{
			GotoPage(engine.PageCount);
		}

		/// <summary>
		/// Sets the navigation buttons from pageNo, then asks the engine for the page preview with
		/// the auto-trim flag and currentMargin, and copies currentMargin back into the spinners.
		/// </summary>
		private void GotoPage(int pageNo)
		{
			if (pageNo == 1)
			{
				first_btn.Enabled = false;
				prev_btn.Enabled = false;
				next_btn.Enabled = true;
				last_btn.Enabled = true;
			}
			else if (pageNo == engine.PageCount)
			{
				first_btn.Enabled = true;
				prev_btn.Enabled = true;
				next_btn.Enabled = false;
				last_btn.Enabled = false;
			}
			else
			{
				first_btn.Enabled = true;
				prev_btn.Enabled = true;
				next_btn.Enabled = true;
				last_btn.Enabled = true;
			}
			engine.GetPagePreviewBitmap(pageNo, autotrim_chk.Checked, currentMargin);

			// Assigning spinner values fires their ValueChanged handlers, which revalidate and
			// write back to currentMargin.
			UpdateMarginValues();

			curPage_txt.Text = pageNo.ToString();

			// In range mode the start and end boxes follow the page being viewed.
			if (pagePool_rdo.Enabled && pagePool_rdo.Checked)
			{
				pageStart_txt.Text = pageNo.ToString();
				pageEnd_txt.Text = pageNo.ToString();
			}

			UpdatePagePreview();
		}

		/// <summary>
		/// Enter jumps to the typed page. Text that fails to parse (FormatException and
		/// OverflowException are both SystemException) or a number outside 1..PageCount leaves the
		/// page unchanged, and the box is reset to the engine's current page.
		/// </summary>
		private void curPage_txt_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				int page = 0;

				try
				{
					page = Int32.Parse(curPage_txt.Text);

					if (page > 0 && page <= engine.PageCount)
					{
						GotoPage(page);
					}
				}
				catch (SystemException) { };

				curPage_txt.Text = engine.CurrentPage.ToString();
				UpdatePagePreview();
			}
		}

		/// <summary>
		/// ProgressBar throws if the value lies outside its Minimum..Maximum, 0..100 unless
		/// changed.
		/// </summary>
		public void SetProgress(int progress)
		{
			trimming_pb.Value = progress;

		}

		public void CompletedTrim()
		{
			if (pending != PendingTask.Nothing)
			{
				if (pending == PendingTask.SaveAndExit)
				{
					// Saving uses the last slice, 90..100, matching the TotalProgress of 90 that
					// ok_btn_Click set before the trim.
					SaveAndExit(90, 10);
				}
			}

			trimming_pb.Visible = false;
			ok_btn.Enabled = true;
		}

		/// <summary>
		/// Waits at most 500 ms for the aborted thread to end.
		/// </summary>
		public void StopTrimming()
		{
			if (trimmingThread != null && trimmingThread.IsAlive)
			{
				trimmingThread.Abort();
				trimmingThread.Join(500);
			}
		}

		public bool IsUnitCentimeter
		{
			get { return (units_cmb.SelectedIndex == 0); }
		}

		/// <summary>
		/// Inches per selected unit: 0.3937 for centimetres, 1 for inches.
		/// </summary>
		public float UnitValueOfInch
		{
			get
			{
				if (IsUnitCentimeter)
					return INCH_PER_CENTIMETER;
				else
					return 1.0F;
			}

		}

		private void units_cmb_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (engine.DocumentOpened)
			{
				UpdateMarginValues();
				UpdatePageSizeLabel();
			}
		}

		private void UpdateMarginValues()
		{
			left_spin.Value = PixelToUnits(currentMargin.Left);
			top_spin.Value = PixelToUnits(currentMargin.Top);
			right_spin.Value = PixelToUnits(currentMargin.Right);
			bottom_spin.Value = PixelToUnits(currentMargin.Bottom);
		}

		private void SetConstrainMargin(decimal value)
		{
			left_spin.Value = value;
			right_spin.Value = value;
			top_spin.Value = value;
			bottom_spin.Value = value;
		}

		/// <summary>
		/// Values are pixels; a sum equal to the page size passes. With PageWidth 600, left 300
		/// plus right 300 passes and 301 plus 300 fails.
		/// </summary>
		private bool ValidateMargins(double left, double right, double top, double bottom)
		{			
			if ((left + right) > engine.PageWidth) return false;

			if ((top + bottom) > engine.PageHeight) return false;

			return true;
		}

		public double UnitToPixels(decimal value)
		{
			return Convert.ToDouble(value) * engine.PageDPI * UnitValueOfInch;
		}

		/// <summary>
		/// Inverse of UnitToPixels. With the 72 DPI example, 57 pixels becomes 57 / 72 / 0.3937 ≈
		/// 2.01 cm, so rounding to whole pixels can shift the shown value slightly.
		/// </summary>
		public decimal PixelToUnits(double value)
		{
			return Convert.ToDecimal(value / engine.PageDPI / UnitValueOfInch);
		}

		/// <summary>
		/// Auto-trim and manual margins exclude each other: checking turns off constrain mode,
		/// locks the manual controls and reloads the current page with auto-trim on.
		/// </summary>
		private void autotrim_chk_CheckedChanged(object sender, EventArgs e)
		{
			if (autotrim_chk.Checked)
			{
				constrain_chk.Checked = false;
				constrain_chk.Enabled = false;
				top_spin.Enabled = false;
				bottom_spin.Enabled = false;
				left_spin.Enabled = false;
				right_spin.Enabled = false;
				zero_btn.Enabled = false;
				revert_btn.Enabled = false;
				GotoPage(engine.CurrentPage);

			}
			else
			{
				constrain_chk.Enabled = true;
				top_spin.Enabled = true;
				bottom_spin.Enabled = true;
				left_spin.Enabled = true;
				right_spin.Enabled = true;
				zero_btn.Enabled = true;
				revert_btn.Enabled = true;

			}
		}

		/// <summary>
		/// Each assignment runs that spinner's ValueChanged handler, which updates currentMargin.
		/// </summary>
		private void zero_btn_Click(object sender, EventArgs e)
		{
			left_spin.Value = 0;
			right_spin.Value = 0;
			top_spin.Value = 0;
			bottom_spin.Value = 0;
		}

		private void revert_btn_Click(object sender, EventArgs e)
		{
			if (engine.DocumentOpened)
			{
				// The engine restores its margin first, so PageMargin holds the restored value
				// when it is copied into currentMargin.
				engine.RevertMargin();
				currentMargin.Set(engine.PageMargin);
				UpdateMarginValues();
			}
		}

		private void pagePool_rdo_CheckedChanged(object sender, EventArgs e)
		{
			if (pagePool_rdo.Checked)
			{				
				pageStart_txt.Enabled = true;
				pageEnd_txt.Enabled = true;
				pageStart_txt.Text = engine.CurrentPage.ToString();
				pageEnd_txt.Text = engine.CurrentPage.ToString();
			}
			else
			{
				pageStart_txt.Enabled = false ;
				pageEnd_txt.Enabled = false;
				pageStart_txt.Text = "";
				pageEnd_txt.Text = "";

			}
		}

		/// <summary>
		/// Auto-trim runs engine.AutoTrim on a new thread with the page list as its argument, and
		/// OK stays disabled until CompletedTrim. Trimmed is set even while that thread is still
		/// running.
		/// </summary>
		private void apply_btn_Click(object sender, EventArgs e)
		{
			List<int> pages = GetPageNumbers();
		
			if (autotrim_chk.Checked)
			{
				trimming_pb.Value = 0;
				trimming_pb.Show();
				trimmingThread = new Thread(new ParameterizedThreadStart(engine.AutoTrim));
				trimmingThread.Start(pages);
				ok_btn.Enabled = false;
			}
			else
			{
				engine.SetTrim(pages, currentMargin);
			}

			engine.Trimmed = true ;
			apply_btn.Enabled = false;
		}

		/// <summary>
		/// Page numbers are 1-based. For a range, start above end or non-numeric text yields an empty
		/// list, and pages outside 1..PageCount are left out.
		/// </summary>
		private List<int> GetPageNumbers()
		{
			List<int> rtnPages = new List<int>(engine.PageCount);
			int n;

			if (pageAll_rdo.Checked)
			{
				for (n = 1; n <= engine.PageCount; n++)
				{
					rtnPages.Add(n);
				}
			}
			else if (pagePool_rdo.Checked)
			{
				int start, end;
				if (Int32.TryParse(pageStart_txt.Text, out start) && Int32.TryParse(pageEnd_txt.Text, out end))
				{
					for (n = Math.Max(start, 1); n <= Math.Min(end, engine.PageCount); n++)
					{
						rtnPages.Add(n);
					}
				}
			}

			// Index 1 keeps odd pages and index 2 keeps even pages; index 0 keeps the list as
			// built. With range 3..8 and index 1, the result is 3, 5, 7.
			if (pageEvenOdd_cmb.SelectedIndex == 1)
			{
				List<int> oddPages = new List<int>((rtnPages.Count / 2) + 1);

				foreach (int i in rtnPages)
				{
					if ((i % 2) == 1)
						oddPages.Add(i);
				}

				rtnPages = oddPages;
			}
			else if (pageEvenOdd_cmb.SelectedIndex == 2)
			{				
				List<int> evenPages = new List<int>((rtnPages.Count / 2) + 1);

				foreach (int i in rtnPages)
				{
					if ((i % 2) == 0)
						evenPages.Add(i);
				}

				rtnPages = evenPages;
			}

			return rtnPages;
		}

		private void preview_frm_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (engine != null)
			{
				StopTrimming();
				engine.Parent = null;
			}
		}

		/// <summary>
		/// Sets all four sides to the smallest current value, for example 1.0, 2.5, 0.5 and 3.0 all
		/// become 0.5.
		/// </summary>
		private void constrain_chk_CheckedChanged(object sender, EventArgs e)
		{
			if (constrain_chk.Checked)
			{
				decimal min = top_spin.Value;
				if (min > bottom_spin.Value) min = bottom_spin.Value;
				if (min > left_spin.Value) min = left_spin.Value;
				if (min > right_spin.Value) min = right_spin.Value;

				SetConstrainMargin(min);
			}
		}

		private string UnitString()
		{
			if (units_cmb.SelectedIndex == 0) return "cm";

			return "in";
		}

		/// <summary>
		/// Uses the engine's PageMargin, not currentMargin, and rounds to two decimals.
		/// </summary>
		private void UpdatePageSizeLabel()
		{
			decimal width; 
			decimal height;
			
			width = PixelToUnits(engine.PageWidth - engine.PageMargin.Left - engine.PageMargin.Right);

			height = PixelToUnits(engine.PageHeight - engine.PageMargin.Top - engine.PageMargin.Bottom);

			pagesize_lbl.Text = "ページサイズ:" + Decimal.Round(width, 2) + "  *  " + Decimal.Round(height, 2) + " " + UnitString();
		}

		public void UpdatePagePreview()
		{
			if (engine.DocumentOpened)
			{
				// Passing true also invalidates the control's children.
				preview_pic.Invalidate(true);
				UpdatePageSizeLabel();
			}
		}

		private void UpdateDirtyStatus()
		{
			// While a trim thread is alive the apply button stays disabled.
			if (trimmingThread != null && trimmingThread.IsAlive) return ;

			apply_btn.Enabled = true;
		}

		/// <summary>
		/// Unapplied edits are applied first, so any trim they start takes progress 0..90 and the
		/// save the rest.
		/// </summary>
		private void ok_btn_Click(object sender, EventArgs e)
		{

			if (apply_btn.Enabled)
			{
				engine.TotalProgress = 90;
				apply_btn_Click(null, null);
			}

			if (trimmingThread != null && trimmingThread.IsAlive)
			{
				pending = PendingTask.SaveAndExit;
			}
			else
			{
				SaveAndExit(0, 100);
			}
		}

		/// <summary>
		/// startProgress and progressRange set the slice of the progress scale that the save
		/// reports into.
		/// </summary>
		public void SaveAndExit(int startProgress, int progressRange)
		{
			engine.SaveAllPageMargins(startProgress, progressRange);
			this.Close();
		}

		public PendingTask Pending
		{
			get { return pending; }
			set { pending = value; }
		}

		public Margin CurrentMargin
		{
			get { return currentMargin; }
		}
	}
}
