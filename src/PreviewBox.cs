namespace System.Windows.Forms
{
    using System.Drawing;
    using pdfslim;

    /// <summary>
    /// The page preview: the engine's current page bitmap stretched to the box, with the current
    /// margin of the form drawn over it.
    /// </summary>
    public class PreviewBox : PictureBox
    {
        private preview_frm parent;

        /// <summary>
        /// The form whose CurrentMargin is drawn. It hides Control.Parent, so the box stays in its
        /// group box.
        /// </summary>
        public new preview_frm Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            TrimEngine engine = Program.trimEngine;
            if (parent == null || engine == null || !engine.DocumentOpened || engine.PageBitmap == null)
            {
                base.OnPaint(pe);
                return;
            }
            pe.Graphics.DrawImage(engine.PageBitmap, ClientRectangle);

            // Margins are in page pixels; scale them to the box.
            float scaleX = (float)ClientSize.Width / engine.PageWidth;
            float scaleY = (float)ClientSize.Height / engine.PageHeight;
            Margin margin = parent.CurrentMargin;
            float left = margin.Left * scaleX;
            float top = margin.Top * scaleY;
            float right = ClientSize.Width - margin.Right * scaleX;
            float bottom = ClientSize.Height - margin.Bottom * scaleY;
            pe.Graphics.DrawRectangle(Pens.Red, left, top, right - left - 1, bottom - top - 1);
        }
    }
}
