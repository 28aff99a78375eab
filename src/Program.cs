namespace pdfslim
{
    using System;

    static class Program
    {
        /// <summary>
        /// The engine that the dialog works on.
        /// </summary>
        public static TrimEngine trimEngine;

        /// <summary>
        /// Shows the trimming dialog on the PDF in args[0], then saves it cropped to args[1].
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            trimEngine = TrimEngine.Instance;
            trimEngine.OpenDocument(args.Length > 0 ? args[0] : null);
            using (preview_frm form = new preview_frm())
            {
                form.ShowDialog();
            }
            if (trimEngine.Trimmed && trimEngine.DocumentOpened)
                trimEngine.SaveDocument(args[1]);
            trimEngine.CloseDocument();
        }
    }
}
