namespace pdfslim
{
    /// <summary>
    /// What the dialog does once a running auto trim completes.
    /// </summary>
    public enum PendingTask
    {
        Nothing,
        SaveAndExit
    }
}
