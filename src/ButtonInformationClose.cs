/*
 * Closes the information window two levels up, then for each notice entry with id 2 stores its
 * number in PlayerPrefs under "info_id_2" if it is higher than the stored one, so the value only
 * rises.
 */
using System.Linq;
using UnityEngine;

public class ButtonInformationClose : ButtonBase {
	protected override void exec() {
        UtilSound.playVolumeSE(SEConst.SE_BUTTON_CANCEL); // 再生する効果音
		_execFlg = true;

        Destroy(transform.parent.parent.gameObject);

        // キャンペーンのみのInfoNoData[]
        foreach (var infoNo in LoadDataBase<HomeData>.Instance.infoNoDataList.Where(i => i.id == 2))
        {
            var key = "info_id_" + infoNo.id;
            if (infoNo.no > PlayerPrefs.GetInt(key, 0))
            {
                PlayerPrefs.SetInt(key, infoNo.no);
            }
        }

        PlayerPrefs.Save();
    }
}
