using UnityEngine;
using UnityEngine.UI;

// My Page: the stage whose five slots the vehicle carousel moves the vehicles to, the floors and
// background lines that loop with it, the vehicle's name panel and counters, the page's buttons and
// the menu bar; the profile settings opened from the user name; the rename and delete screens.
public static partial class GameStart
{
	static void BuildMyPage()
	{
		var manager = Find<MyPageManager>();

		// The stage: the previous-but-one, previous, current, next and next-but-one slots, left to right.
		var area = Root("MobilityArea");
		Find<CameraAreaMonitor>().AreaObjs.MobilityArea = area;
		var location = Child3D(area, "CreationLocation").AddComponent<MyPageCreationLocation>();
		var slots = new Transform[5];
		for (int i = 0; i < slots.Length; i++)
		{
			slots[i] = Child3D(location.gameObject, "Slot" + i).transform;
			slots[i].localPosition = new Vector3((i - 2) * 60f, 0f, 150f);
		}
		location.prevPrevTrans = slots[0];
		location.prevTrans = slots[1];
		location.nowTrans = slots[2];
		location.nextTrans = slots[3];
		location.nextNextTrans = slots[4];
		manager.Location = location;

		var page = Panel("MyPage", eSCENETYPE.MYPAGE);
		var contents = page.AddComponent<MyPageContents>();
		manager.Contents = contents;

		// Five floors (each lit or not) and three lines; the name panel and the next/prev buttons.
		var background = Child(page, "Background").AddComponent<MyPageBackground>();
		contents.Background = background;
		background.FloorObjs = new GameObject[5];
		background.Floors = new MyPageFloor[5];
		for (int i = 0; i < 5; i++)
		{
			var floor = Child(background.gameObject, "Floor" + i).AddComponent<MyPageFloor>();
			floor.On = UIImage(floor.gameObject, "On");
			floor.Off = UIImage(floor.gameObject, "Off");
			background.FloorObjs[i] = floor.gameObject;
			background.Floors[i] = floor;
		}
		background.LoopObjs = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			background.LoopObjs[i] = UIImage(background.gameObject, "Line" + i).gameObject;
		}
		var infos = Child(background.gameObject, "BilmoInfos");
		background.BilmoInfos = infos.AddComponent<CanvasGroup>();
		background.BilmoPanel = new MyPageBilmoNamePanel { Number = UIText(infos, "Number"), Name = UIText(infos, "Name") };
		var switches = Child(background.gameObject, "SwitchButtons");
		background.SwitchButtons = switches.AddComponent<CanvasGroup>();
		UIButton(switches, "Next", background.OnNextToMobilmo);
		UIButton(switches, "Prev", background.OnPrevToMobilmo);

		// The counters: hearts, medals, and the five reactions on the panel that the face mark shows.
		var reactions = Child(page, "ReactionPanel");
		contents.ReactionPanel = reactions.AddComponent<CanvasGroup>();
		contents.Counters = new MyPageCounters { Heart = UIText(page, "Heart"), Medal = UIText(page, "Medal"), Reactions = new Text[5] };
		for (int i = 0; i < 5; i++)
		{
			contents.Counters.Reactions[i] = UIText(reactions, "Reaction" + i);
		}
		contents.mobilmoCntText = UIText(page, "MobilmoCount");

		contents.WorldButtonEvent = Hook(UIImage(page, "WorldButton").gameObject, contents.OnMoveToWorld);
		contents.PartslistItem = MenuItem(UIButton(page, "PartsListButton", contents.OnMoveToPartsList));
		UIButton(page, "ActionSetButton", contents.OnMoveToActionSet);
		UIButton(page, "BilmoListButton", contents.OnMoveToBilmoList);
		UIButton(page, "DnaButton", contents.OnMoveToDna);
		UIButton(page, "NameEditButton", contents.OnMoveToNameEdit);
		UIButton(page, "DeleteButton", contents.OnMoveToDelete);
		UIButton(page, "ReactionButton", contents.OnFaceMarkReactionShow);

		// The menu bar, on the pages that it leads to: news, radar, My Page, other; and the create button.
		var bar = Panel("MenuBar", eSCENETYPE.MYPAGE, eSCENETYPE.NEWS, eSCENETYPE.BILMO_RADER, eSCENETYPE.OTHER);
		var menu = bar.AddComponent<MyPageMenuBar>();
		contents.MenuBar = menu;
		UIButton(bar, "CreateButton", menu.OnMoveToCreate);
		menu.MenuItems = new[]
		{
			MenuItem(UIButton(bar, "NewsButton", menu.OnMoveToNews)),
			MenuItem(UIButton(bar, "RaderButton", menu.OnMoveToBilmoRader)),
			MenuItem(UIButton(bar, "MyPageButton", menu.OnMoveToMyPage)),
			MenuItem(UIButton(bar, "OtherButton", menu.OnMoveToOther)),
		};

		// The profile settings, opened by a touch on the user name: the new name, the country list, OK and close.
		var users = Find<ApiUserManager>();
		Hook(users._userNameText.gameObject, manager.pressUserNameButton);
		var settingPanel = Child(users._userNameText.transform.parent.gameObject, "UserSetting");
		settingPanel.SetActive(false);
		var setting = settingPanel.AddComponent<UserSetting>();
		manager.userSettingPanel = settingPanel;
		setting.nickNameInputField = UIInputField(settingPanel, "NickName");
		setting.dropDown = UIImage(settingPanel, "Country").gameObject.AddComponent<Dropdown>();
		setting.dropDown.captionText = UIText(setting.dropDown.gameObject, "Caption");
		UIButton(settingPanel, "OkButton", setting.pressOkButtonInUserSettingPanel);
		UIButton(settingPanel, "CloseButton", setting.pressCloseButton);

		// Rename: the name field and its OK button, whose click the panel hooks itself as it opens.
		var rename = Panel("NameEdit", eSCENETYPE.NAMEEDIT).AddComponent<MobilityNameEditPanel>();
		rename.nameInputField = UIInputField(rename.gameObject, "NameInput");
		rename.CreateButton = UIButton(rename.gameObject, "OkButton", null);
		UIButton(rename.gameObject, "CloseButton", rename.OnCloseToMyPageReturn);

		// Delete: the vehicle's name, OK and close.
		var delete = Panel("MobilityDelete", eSCENETYPE.MOBILITY_DELEETE).AddComponent<MobilityDeletePanel>();
		Player.SetField(delete, "deleteMobilityName", UIText(delete.gameObject, "Name"));
		delete.DelOKButton = UIButton(delete.gameObject, "OkButton", delete.OnPressOkButton);
		UIButton(delete.gameObject, "CloseButton", delete.OnCloseToMyPageReturn);
	}

	// A menu icon of a button: icon 0 plain, icon 1 lit.
	static MypageMenuItem MenuItem(Button button)
	{
		var item = button.gameObject.AddComponent<MypageMenuItem>();
		item.Icons = new[] { UIImage(button.gameObject, "Icon"), UIImage(button.gameObject, "IconOn") };
		return item;
	}

	// An input field on an image (what a finger hits), its text shown in a child label.
	public static InputField UIInputField(GameObject parent, string name)
	{
		var field = UIImage(parent, name).gameObject.AddComponent<InputField>();
		field.textComponent = UIText(field.gameObject, "Text");
		return field;
	}
}
