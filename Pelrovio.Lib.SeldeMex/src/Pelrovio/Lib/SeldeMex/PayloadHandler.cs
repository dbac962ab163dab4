namespace Pelrovio.Lib.SeldeMex
{
    /// <summary>
    /// Handled raises the response event; NotHandled aborts the handler cascade.
    /// </summary>
    internal enum PayloadHandlerResult
    {
        Handled,
        NotHandled
    }

    internal delegate PayloadHandlerResult PayloadHandler(TerminalServicesOperationPayload payload);
}
