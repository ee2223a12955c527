/// <summary>
/// 1匹の誕生(ガチャ・カメラの結果)のパラメータ. Birth と DropCat が読む.
/// </summary>
public class DropStatus
{
	public int catID;
	public int charaID;
	public CatColorConst color;
	public RarityConst rarity;
	public string name;
	public string words;		// 誕生時のセリフ(ガチャは cat_comment、カメラは voiceData の serif)
	public int texNum;
	public int sizeType;
	public int dressID;
	public bool isCameraDrop;

	public DropStatus(int catID, int charaID, CatColorConst color, RarityConst rarity, string name, string words, int texNum, int sizeType, int dressID, bool isCameraDrop)
	{
		this.catID = catID;
		this.charaID = charaID;
		this.color = color;
		this.rarity = rarity;
		this.name = name;
		// セリフが無い時は空文字(Birth が Replace する)
		this.words = words ?? string.Empty;
		this.texNum = texNum;
		this.sizeType = sizeType;
		this.dressID = dressID;
		this.isCameraDrop = isCameraDrop;
	}
}
