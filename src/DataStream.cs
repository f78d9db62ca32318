/// <summary>
/// The in-memory stream a request serializes itself into (TyRequest.Serialize).
/// </summary>
public class DataStream : System.IO.MemoryStream
{
}
