/*
 * On click, opens a profile editor prefilled with the current user's name and birthday, and sets
 * it not to create a user if none exists. When the editor reports completion, the profile is saved
 * locally and the editor object is destroyed.
 */
using UnityEngine;

public class ButtonProfile : SimpleButton {

    public GameObject profilePrefab;

	protected override void Start()
	{
		base.Start ();
		onClickEvent.AddListener (() => {
			GameObject profileObject = Instantiate(profilePrefab) as GameObject;
			ProfileMain profileMain = profileObject.GetComponent<ProfileMain> ();
			profileMain.DefaultUserName = LoadDataBase<UserData>.Instance.status.name;
            profileMain.DefaultUserBirthday = LoadDataBase<UserData>.Instance.status.birthday;
            profileMain.IsUserCreateIfNotExist = false;
			profileMain.OnCompleteUpdateProfile += ()=>{
				profileMain.UpdateLocalUserProfile();
				Destroy(profileObject);
			};
		});
	}
}
