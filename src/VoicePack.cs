/// <summary>
/// 抽選したボイスIDとそのセリフの組.
/// </summary>
public class VoicePack
{
	public int voiceID;
	public string serif;

	/// <summary>
	/// Stores both values exactly as given.
	/// </summary>
	public VoicePack(int voiceID, string serif)
	{
		this.voiceID = voiceID;
		this.serif = serif;
	}
}
