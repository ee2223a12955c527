/*
 * Tracks a page count and a current page, and highlights the matching PagerPoint in an optional
 * row of points. It shows the optional prev and next objects only when moving that way is
 * possible. Setting the page count rebuilds the points and returns to page 0.
 */
using UnityEngine;

public class Pager : MonoBehaviour
{
	/**
	 * N行M列縦に積むなどやりたい時は少し修正が必要
	 * もしくは複数のPagerインスタンスを生成する
	 * 1行にしか対応していない
	 */
	public GameObjectRow row;
	
	/**
	 * 使わない場合はそのままnullにしておく
	 */
	public GameObject prev;
	
	public GameObject next;
	
	private int _numPage;
	
	private int _nowPage;
	
	/**
	 * 一回の表示で行うページめくり回数を返す
	 */
	public int getNumPage()
	{
		return _numPage;
	}
	
	public void setNumPage(int n)
	{
		_numPage = n;
		if(row != null) row.setNum(n);
		setNowPage (0);
	}
	
	/**
	 * 現在のページを返す
	 */
	public int getNowPage()
	{
		return _nowPage;
	}
	
	/**
	 * ページを変更する
	 */
	public void setNowPage(int page)
	{
		// Page 0 is always accepted, even with zero pages. Any other page must lie in
		// 0..numPage-1, so toPrevPage on page 0 or toNextPage on the last page throws.
		if(! validNowPage(page)) throw new UnityException();
		
		_nowPage = page;
		
		if(row != null)
		{
			for(int i = 0; i < getNumPage(); i++)
			{
				PagerPoint p = row.getGameObject(i).GetComponent<PagerPoint>();
				p.setSelected(i == getNowPage());
			}
		}
		
		if(prev != null) prev.SetActive(hasPrevPage());
		if(next != null) next.SetActive(hasNextPage());
	}
	
	/**
	 * 最初のページ以外ならばtrue
	 */
	public bool hasPrevPage()
	{
		return ! firstPage();
	}
	
	/**
	 * 最後のページ以外ならばtrue
	 */
	public bool hasNextPage()
	{
		return ! lastPage();
	}
	
	/**
	 * 最初のページならばtrue
	 */
	public bool firstPage()
	{
		return getNowPage() == 0;
	}
	
	/**
	 * 最後のページならばtrue
	 */
	public bool lastPage()
	{
		// With zero or one pages, firstPage and lastPage are both true, so prev and next are both
		// hidden.
		return getNowPage() >= getNumPage() - 1;
	}
	
	/**
	 * 1つ前のページをに移動する
	 */
	public void toPrevPage()
	{
		setNowPage (getNowPage()-1);
	}
	
	/**
	 * 1つ先のページに移動する
	 */
	public void toNextPage()
	{
		setNowPage (getNowPage()+1);
	}
	
	/**
	 * 最初のページに移動する
	 */
	public void toFirstPage()
	{
		setNowPage (0);
	}
	
	/**
	 * 最後のページに移動する
	 */
	public void toLastPage()
	{
		setNowPage (getNumPage()-1);
	}
	
	private bool validNowPage(int now)
	{
		return now >= 0 && (now < getNumPage() || now == 0);
	}
	
	public static int calculateNumPage(int nTotal, int nPerPage)
	{
		return (int)System.Math.Ceiling((double)nTotal / (double)nPerPage);
	}
}
