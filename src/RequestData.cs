/// <summary>
/// One pending app request: its id, who sent it and what it asks for (its message).
/// </summary>
public class RequestData
{
	public string RequestID;
	public string SenderID;
	public string SenderName;
	public string AskingFor;
}
