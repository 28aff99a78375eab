namespace pdfslim
{
    /// <summary>
    /// Margins of a page, in page pixels.
    /// </summary>
    public class Margin
    {
        #region constructors
        public Margin()
        {
        }

        public Margin(int left, int right, int top, int bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }
        #endregion constructors

        #region public functions
        /// <summary>
        /// Take the four sides of another margin. AutoTrimmed is left as it is.
        /// </summary>
        /// <param name="margin">Margin to copy</param>
        public void Set(Margin margin)
        {
            Set(margin.Left, margin.Top, margin.Right, margin.Bottom);
        }

        /// <summary>
        /// Set the four sides. AutoTrimmed is left as it is.
        /// </summary>
        public void Set(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
        #endregion public functions

        #region public variable accessors
        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public bool AutoTrimmed { get; set; }
        #endregion public variable accessors
    }
}
