// UtilSound が using VOICE; で参照する名前空間
namespace VOICE {}

/// <summary>
/// ボイスの種類. UtilSound.VoiceDataTable のキー.
/// </summary>
public enum VoiceConst
{
	VOICE_TITLE,
	VOICE_COMPANY,
	VOICE_HOME,
	VOICE_SLEEP,
}
