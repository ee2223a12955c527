/*
 * Holds one album card's id, album id, rarity and collected flag. Rarity and element can only be
 * read for a collected card; reading them for any other card throws a plain Exception.
 */
using System;

public class AlbumListCardData
{
	private int _id;
	private RarityConst _rarity;
	private bool _found;
	private int _cat_album_id;
	private ElementConst _elem = ElementConst.ELEMENT_TYPE_DARK;

	public AlbumListCardData(int id, RarityConst rarity, int cat_album_id, bool collected)
	{
		this._id = id;
		this._rarity = rarity;
		this._cat_album_id = cat_album_id;
		this._found = collected;
	}

	public int getId()
	{
		return _id;
	}

	public RarityConst getRarity()
	{
		if (!found()) throw new System.Exception();
		return _rarity;
	}

	public ElementConst getElem()
	{
		if (!found()) throw new System.Exception();
		return _elem;
	}

	public int getCatAlbumId()
	{
		return _cat_album_id;
	}

	public bool found()
	{
		return _found;
	}
}
