namespace DesktopCardService
{
    /// <summary>
    /// One connection to the web service that hands out tasks and takes their results.
    /// ThreadClass drives it: Connect, then GetRequest / ProcessRequest / SendResponse while
    /// IsConnected, then Disconnect.
    /// </summary>
    internal interface ServerInterface
    {
        string GetInterfaceProtocolName();

        bool Connect();

        bool Disconnect();

        bool GetRequest(out string reqString);

        bool SendResponse(string respString);

        bool IsConnected();

        bool ProcessRequest(string request, byte[] key, ref int iv, out string response, out string errorText);
    }
}
