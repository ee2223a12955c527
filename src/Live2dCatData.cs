using System.Collections.Generic;

/// <summary>
/// 表示中の猫の解放済みボイス(release_type, new, voice_id, serif)
/// </summary>
public class Live2dCatData : LoadDataBase<Live2dCatData>
{
	public List<object> catVoiceData;
}
