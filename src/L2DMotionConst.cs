/// <summary>
/// Live2D のモーション. SimpleModel の mtnNameList {"wait","neck","head","face","breast","ear","tail"} の添字.
/// </summary>
public enum L2DMotionConst
{
	WAIT = 0,
	NECK = 1,
	HEAD = 2,
	FACE = 3,
	BREAST = 4,
	EAR = 5,
	TAIL = 6,
}
