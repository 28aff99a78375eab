/*
 * Wraps a native PDF library behind one shared engine that opens a document, keeps one margin per
 * page, finds content bounds on rendered pages and writes margins back before saving. OpenDocument
 * reads every page's margin into pageMargins. SetTrim, SendPageMargin, AutoTrim and
 * GetPagePreviewBitmap then change those entries, and SaveAllPageMargins pushes them into the
 * native document that SaveDocument writes. Rendering is two native calls, set a draw size and
 * then fetch a pixel buffer, done under a lock shared by AutoTrim and the preview so two callers
 * do not interleave them. Progress and completion go to methods named SetProgress and
 * CompletedTrim on the Parent form.
 */
namespace pdfslim
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    class TrimEngine
    {
        #region public functions
        [DllImport("PDFLib.dll")]
        public static extern bool OpenPDFFile(char[] fileName);
        [DllImport("PDFLib.dll")]
        public static extern bool SavePDFFile(char[] fileName);
        [DllImport("PDFLib.dll")]
        public static extern bool ClosePDFFile();
        [DllImport("PDFLib.dll")]
        public static extern int CreatePDFEngine();
        [DllImport("PDFLib.dll")]
        public static extern bool FreePDFEngine();
        [DllImport("PDFLib.dll")]
        public static extern int GetPDFPageCount();
        [DllImport("PDFLib.dll")]
        public static unsafe extern void* GetPDFPageBitmap(int nPage, ref int width, ref int height,
            ref int stride, ref double dpi);
        [DllImport("PDFLib.dll")]
        public static unsafe extern void SetPDFDrawSize(int nWidth, int nHeight);
        [DllImport("PDFLib.dll")]
        public static unsafe extern int SetPDFPageMargin(int nPage, double left,
                         double top, double right, double bottom);
        [DllImport("PDFLib.dll")]
        public static unsafe extern int GetPDFPageMargin(int nPage, ref double left, ref double top, ref double right, ref double bottom);
        [DllImport("PDFLib.dll")]
        public static unsafe extern int GetPDFDrawSize(ref int width, ref int height);

        [DllImport("PDFLib.dll")]
        public static unsafe extern int GetPDFPageSize(int page, ref double width, ref double height);
        [DllImport("ImageZip.dll")]
        public static unsafe extern int MakeBmpData(int width, int height, int comp, byte *data, int size, byte *dest, int flag);

        // delegates
        public delegate void CompletedCallback();
        /// <summary>
        /// Bound by name to the parent form's SetProgress method through Delegate.CreateDelegate,
        /// so that method must take a single int.
        /// </summary>
        public delegate void ProgressCallback(int progress);
        #endregion

        #region private variables
        /// <summary>
        /// A row or column counts as content when its average darkness per pixel exceeds this.
        /// Darkness is 765 minus the sum of the three channel bytes, so white is 0 and black is
        /// 765.
        /// </summary>
        private const float TRIM_THRESHOLD = 1f;
        /// <summary>
        /// Padding put back around the detected content, turned into pixels with the render DPI: at
        /// 72 DPI it is 7 pixels.
        /// </summary>
        const float TRIM_EXTRA = 0.1f;   // 0.1 inch

        /// <summary>
        /// Default until the first preview render overwrites it, together with pageWidth,
        /// pageHeight and pageStride, through GetPDFPageBitmap.
        /// </summary>
        double pageDPI = 72;

        int pageCount;
        /// <summary>
        /// One entry per page at index pageNo - 1, because native page numbers start at 1; rebuilt
        /// by each OpenDocument.
        /// </summary>
        Margin[] pageMargins;
        
        int canvasWidth;
        int canvasHeight;

        private static TrimEngine instance = null;

        /// <summary>
        /// Last preview render, plus the page and stored margin it belongs to; set by
        /// GetPagePreviewBitmap.
        /// </summary>
        Bitmap currentPageBitmap;
        int currentPage;
        Margin currentPageMargin;

        private bool documentOpened = false;

        Form parent = null;

        int pageWidth;
        int pageHeight;
        int pageStride;

        /// <summary>
        /// Reset to false by OpenDocument; otherwise changed only through the Trimmed property.
        /// </summary>
        bool trimmed;

        // For progress
        int totalProgress = 100;

        #endregion

        #region public functions

        /// <summary>
        /// Protected so outside code goes through Instance, which also creates the native engine.
        /// </summary>
        protected TrimEngine()
        {

        }
        public static TrimEngine Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TrimEngine();
                    // The native engine is created once, together with the first instance, before
                    // any document call.
                    CreatePDFEngine();
                }
                return instance;
            }
        }


        ~TrimEngine()
        {
            // Releases the engine created in Instance; the static field keeps the object
            // reachable, so this cannot run while instance still refers to it.
            FreePDFEngine();
        }

        /// <summary>
        /// Open a PDF document and read page contents and margins.
        /// </summary>
        /// <param name="fileName">File path of a PDF file to open</param>
        #region OpenDocument
        public void OpenDocument(string fileName)
        {
            // A null or empty path is ignored without closing the open document.
            if(fileName == null ||
                fileName == string.Empty)
                return;

            // The native calls take no file handle, so the old document is closed first, which
            // also fires the parent's CompletedTrim.
            if (documentOpened)
                CloseDocument();

            // The native side reads the path up to a terminating null, which a char array lacks.
            if (!OpenPDFFile((fileName + "\0").ToCharArray()))
                return;
            pageCount = GetPDFPageCount();
            pageMargins = new Margin[pageCount];
            double left = 0;
            double right = 0;
            double top = 0;
            double bottom = 0;
            for (int i = 0; i < pageCount; i++)
            {
                // Native margins come as doubles in the order left, top, right, bottom; here the
                // top slot feeds bottom and the bottom slot feeds top, the same crossing
                // SaveAllPageMargins uses on write, and each value is truncated to int.
                GetPDFPageMargin(i + 1, ref left, ref bottom, ref right, ref top);
                pageMargins[i] = new Margin((int)left, (int)right, (int)top, (int)bottom);
            }
            documentOpened = true;
            trimmed = false;
        }
        #endregion OpenDocument

        /// <summary>
        /// Set the size of display canvas.
        /// </summary>
        /// <param name="width">the width of canvas</param>
        /// <param name="height">the height of canvas</param>
        #region SetCanvasSize
        public void SetCanvasSize(int width, int height)
        {
            canvasWidth = width;
            canvasHeight = height;
        }
        #endregion SetCanvasSize

        /// <summary>
        /// Set page margin according to given arguments.
        /// </summary>
        /// <param name="pageNumbers">A list of page to set trimming</param>
        /// <param name="margin">Margin to set</param>
        #region SetTrim
        public void SetTrim(List<int>pageNumbers, Margin margin)
        {
            // Page numbers are 1-based; one outside 1..PageCount throws IndexOutOfRangeException.
            // Each listed entry gets the same values through Set.
            foreach(int pageNo in pageNumbers)
                pageMargins[pageNo - 1].Set(margin);
        }
        #endregion SetTrim

        /// <summary>
        /// Auto-trim margins of the given pages, reporting progress and
        /// completion to the parent form.
        /// </summary>
        #region AutoTrim
        public unsafe void AutoTrim(object obj)
        {
            int width = 0, height = 0, stride = 0;
            double dpi = 0;
            Margin margin;
            byte* pixels;
            // The argument must be a List<int> of 1-based page numbers; any other type makes this
            // cast throw InvalidCastException.
            List<int> pageNumbers = (List<int>)obj;
            
            double x = 0, y = 0;
            for (int i = 0; i < pageNumbers.Count; i++)
            {
                int pageNo = pageNumbers[i];
                margin = pageMargins[pageNo - 1];
                // Pages already auto-trimmed keep their margin and are not rendered again, but
                // still count toward progress.
                if (!margin.AutoTrimmed)
                {
                    // The draw size set here applies to the following render, so both run under
                    // the same lock as GetPagePreviewBitmap; the pixel scan runs outside it.
                    lock (typeof(Program))
                    {
                        GetPDFPageSize(pageNo, ref x, ref y);
                        SetPDFDrawSize((int)x, (int)y);
                        pixels = (byte*)GetPDFPageBitmap(
                            pageNo, ref width, ref height, ref stride, ref dpi);
                    }
                    // TrimPage calls Set and sets AutoTrimmed on the entry taken from pageMargins.
                    TrimPage(pixels, width, height, stride, dpi, margin);
                }
                // Invoke runs SetProgress on the form's thread and waits. Values use integer math
                // after each page: 4 pages and totalProgress 100 give 0, 25, 50 and 75; 100 itself
                // is not sent, CompletedTrim follows instead.
                if (parent != null)
                    parent.Invoke(Delegate.CreateDelegate(typeof(ProgressCallback), parent, "SetProgress"),
                        totalProgress * i / pageNumbers.Count);
            }
            // Called by name, so the parent form must have a parameterless CompletedTrim method.
            if (parent != null)
                parent.Invoke(Delegate.CreateDelegate(typeof(CompletedCallback), parent, "CompletedTrim"));
        }
        #endregion AutoTrim

        /// <summary>
        /// Get a bitmap to preview of a page
        /// </summary>
        /// <param name="pageNo">page number to preview</param>
        /// <param name="autoTrim">if true, auto-trim is done</param>
        /// <param name="margin">Margin of a page(It may not be that of auto-trimmed page)</param>
        /// <returns>Bitmap of page</returns>
        #region GetPagePreviewBitmap
        public unsafe Bitmap GetPagePreviewBitmap(int pageNo, bool autoTrim, Margin margin)
        {
            byte* pixels;
            double x = 0, y = 0;
            // Same lock as AutoTrim; this render also overwrites the pageWidth, pageHeight,
            // pageStride and pageDPI fields that the public accessors return.
            lock (typeof(Program))
            {
                GetPDFPageSize(pageNo, ref x, ref y);
                SetPDFDrawSize((int)x, (int)y);
                pixels = (byte*)GetPDFPageBitmap(
                    pageNo, ref pageWidth, ref pageHeight, ref pageStride, ref pageDPI);
            }
            currentPage = pageNo;
            // currentPageMargin is the stored entry for the page, not the caller's margin.
            currentPageMargin = GetPageMargin(pageNo);
            // With autoTrim on an untrimmed page the detected bounds go into the caller's margin,
            // and the stored entry is not changed here unless the caller passed that entry;
            // otherwise the caller's margin receives the stored values.
            if (autoTrim && !pageMargins[pageNo-1].AutoTrimmed)
                TrimPage(pixels, pageWidth, pageHeight, pageStride, pageDPI, margin);
            else
                margin.Set(currentPageMargin);
            // The pixels are copied row by row: libgdiplus reads a 24-bit bitmap that wraps outside
            // memory as if it had 32-bit pixels.
            currentPageBitmap = new Bitmap(pageWidth, pageHeight, PixelFormat.Format24bppRgb);
            BitmapData data = currentPageBitmap.LockBits(new Rectangle(0, 0, pageWidth, pageHeight),
                ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            // The two strides can differ: width 101 uses 303 bytes per row, while the GDI+ row is
            // padded to 304, a multiple of 4.
            for (int row = 0; row < pageHeight; row++)
                Buffer.MemoryCopy(pixels + row * pageStride, (byte*)data.Scan0 + row * data.Stride,
                    data.Stride, pageWidth * 3);
            currentPageBitmap.UnlockBits(data);
            // Rotate180FlipX amounts to a vertical flip, so row 0 of the native buffer becomes the
            // bitmap's last row; TrimPage's top and bottom mapping relies on this bottom-up order.
            currentPageBitmap.RotateFlip(RotateFlipType.Rotate180FlipX);
            return currentPageBitmap;
        }
        #endregion GetPagePreviewBitmap
        /// <summary>
        /// Each later preview replaces this bitmap.
        /// </summary>
        public Bitmap PageBitmap
        {
            get { return currentPageBitmap; }
        }
        public int CurrentPage
        {
            get { return currentPage; }
        }
        public Margin PageMargin
        {
            get { return currentPageMargin; }
        }

        /// <summary>
        /// Applies a margin to the stored entry of a 1-based page.
        /// </summary>
        public void SendPageMargin(int pageNo, Margin margin)
        {
            pageMargins[pageNo - 1].Set(margin);
        }
        /// <summary>
        /// save current document to file, with margins applied.
        /// </summary>
        /// <param name="fileName">File path of a file to save</param>
        #region SaveDocument
        public void SaveDocument(string fileName)
        {
            // Same null-terminated path as OpenDocument; the success result is ignored, and edited
            // margins reach the native document only through SaveAllPageMargins.
            SavePDFFile((fileName + "\0").ToCharArray());
        }
        #endregion SaveDocument

        #region SaveAllPageMargins
        public void SaveAllPageMargins(int startProgress, int progressRange)
        {
            // Progress runs from startProgress to just below startProgress + progressRange: 50 and
            // 50 over 10 pages report 50, 55, up to 95.
            for (int i = 0; i < pageCount; i++)
            {
                // Bottom goes in the top slot and Top in the bottom slot, as OpenDocument read
                // them, so an unedited margin returns unchanged apart from the int truncation on
                // reading.
                SetPDFPageMargin(i + 1, pageMargins[i].Left, pageMargins[i].Bottom,
                    pageMargins[i].Right, pageMargins[i].Top);
                // Parent must be set here; unlike AutoTrim there is no null check.
                parent.Invoke(Delegate.CreateDelegate(typeof(ProgressCallback), parent, "SetProgress"),
                    startProgress + progressRange * i / pageCount);
            }

        }
        #endregion SaveAllPageMargins

        /// <summary>
        /// Remove PDF renderer engine if opened
        /// </summary>
        #region CloseDocument
        public void CloseDocument()
        {
            // CompletedTrim fires on every call, even with no document open, so it also fires when
            // OpenDocument replaces a document.
            if (parent != null)
                parent.Invoke(Delegate.CreateDelegate(typeof(CompletedCallback), parent, "CompletedTrim"));
            if (documentOpened)
            {
                ClosePDFFile();
                documentOpened = false;
            }
        }
        #endregion CloseDocument

        /// <summary>
        /// Get margin of a page
        /// </summary>
        /// <param name="pageNo">page number to get margin info</param>
        /// <returns>margin of given page</returns>
        #region GetPageMargin
        public Margin GetPageMargin(int pageNo)
        {
            // Returns the stored entry itself, which GetPagePreviewBitmap keeps as
            // currentPageMargin.
            return pageMargins[pageNo - 1];
        }
        #endregion GetPageMargin

        /// <summary>
        /// Revert margin of the current page to original one
        /// </summary>
        #region RevertMargin
        public void RevertMargin()
        {
            if (!documentOpened)
                return;
            double left = 0, right = 0, top = 0, bottom = 0;
            // Rereads the current page's margin from the native document with the same top and
            // bottom crossing as OpenDocument.
            GetPDFPageMargin(currentPage, ref left, ref bottom, ref right, ref top);
            currentPageMargin.Set((int)left, (int)top, (int)right, (int)bottom);
        }
        #endregion RevertMargin
        #endregion public functions

        #region private functions

        /// <summary>
        /// Auto-trim margin of a page
        /// </summary>
        /// <param name="pixels">pixel data of a page, returned with GetPDFPageBitmap</param>
        /// <param name="width">original width of a page bitmap</param>
        /// <param name="height">original height of a page bitmap</param>
        /// <param name="stride">original stride of a page bitmap</param>
        /// <param name="dpi">DPI of a page bitmap</param>
        /// <param name="margin">Margin of a page, set to the trimmed margin</param>
        /// <returns>trim done or not</returns>
        #region TrimPage
        unsafe private bool TrimPage(byte* pixels, int width, int height, int stride, double dpi, Margin margin)
        {
            int i;
            int left, right, top, bottom;
            // Finds the first column whose summed darkness exceeds TRIM_THRESHOLD * height: with
            // height 1000, a column holding one black pixel sums 765 and is skipped, two black
            // pixels sum 1530 and stop the scan.
            for (i = 0; i < width; i++)
            {
                float diff = 0;
                for (int l = 0; l < height; l++)
                {
                    int s = l * stride + i * 3;
                    diff += (255 * 3 - pixels[s] - pixels[s + 1] - pixels[s + 2]);
                }
                if (diff > TRIM_THRESHOLD * height)
                    break;
            }
            // On an all-white page left ends at width, so the right scan keeps right at width - 1
            // and the row scans, whose column range is then empty, leave top at height and bottom
            // at height - 1.
            left = i;
            // Scans inward from the right edge and stops at left, so right never crosses it on a
            // page with content.
            for (i = width - 1; i >= left; i--)
            {
                float diff = 0;
                for (int l = 0; l < height; l++)
                {
                    int s = l * stride + i * 3;
                    diff += (255 * 3 - pixels[s] - pixels[s + 1] - pixels[s + 2]);
                }
                if (diff > TRIM_THRESHOLD * height)
                    break;
            }
            right = i;
            for (i = 0; i < height; i++)
            {
                float diff = 0;
                // Rows are summed only over columns left up to but not including right, yet
                // compared against TRIM_THRESHOLD * width, the full page width.
                for (int l = left; l < right; l++)
                {
                    int s = i * stride + l * 3;
                    diff += (255 * 3 - pixels[s] - pixels[s + 1] - pixels[s + 2]);
                }
                if (diff > TRIM_THRESHOLD * width)
                    break;
            }
            top = i;
            // Scans upward from the last buffer row and stops at top.
            for (i = height - 1; i >= top; i--)
            {
                float diff = 0;
                for (int l = left; l < right; l++)
                {
                    int s = i * stride + l * 3;
                    diff += (255 * 3 - pixels[s] - pixels[s + 1] - pixels[s + 2]);
                }
                if (diff > TRIM_THRESHOLD * width)
                    break;
            }
            bottom = i;
            // Padding is TRIM_EXTRA * dpi rounded by Convert.ToInt32, 7 pixels at 72 DPI; each
            // edge is then clamped to the bitmap.
            left -= Convert.ToInt32(TRIM_EXTRA * dpi);
            if (left < 0)
                left = 0;
            bottom += Convert.ToInt32(TRIM_EXTRA * dpi);
            if (bottom >= height)
                bottom = height - 1;
            right += Convert.ToInt32(TRIM_EXTRA * dpi);
            if (right >= width)
                right = width - 1;
            top -= Convert.ToInt32(TRIM_EXTRA * dpi);
            if (top < 0)
                top = 0;
            // Turns content bounds into pixel margins: width 600 with right at 527 gives a right
            // margin of 72. As the buffer is bottom-up, the rows after bottom become the second
            // argument and the rows before top the last, matching the left, top, right, bottom
            // order RevertMargin passes to Set.
            margin.Set(left, height - 1 - bottom, width - right - 1, top);
            margin.AutoTrimmed = true;
            return true;
        }
        #endregion TrimPage
        #endregion private functions

        #region public variable accessors
        public int PageCount
        {
            get { return pageCount; }
        }
        public bool DocumentOpened
        {
            get { return documentOpened; }
        }
        /// <summary>
        /// Needed by SaveAllPageMargins; AutoTrim and CloseDocument skip their form calls when it
        /// is null.
        /// </summary>
        public Form Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        /// <summary>
        /// These reflect the last preview render only; AutoTrim renders into local variables.
        /// </summary>
        public int PageWidth
        {
            get { return pageWidth; }
        }
        public int PageHeight
        {
            get { return pageHeight; }
        }
        public int PageStride
        {
            get { return pageStride; }
        }
        public double PageDPI
        {
            get { return pageDPI; }
        }

        public bool Trimmed
        {
            get { return trimmed; }
            set { trimmed = value; }
        }

        /// <summary>
        /// Scale for AutoTrim's progress values; write-only, default 100.
        /// </summary>
        public int TotalProgress
        {
            set { totalProgress = value; }
        }
        #endregion public variable accessors
    }
}
