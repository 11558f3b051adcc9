using UnityEngine;
using UnityEngine.UI;

// The radar (BILMO_RADER): the map with its rings and the points where other players' vehicles stand,
// the newest and most-liked tabs. The vehicle view that a touch on one of them opens, which is also My
// Page's encounter view: the copy, its name, owner, rank and medals, its action parts whose lineage a
// tap asks for, the heart with the five reaction toggles. My Page's family tree (MOBILITY_DNA).
public static partial class GameStart
{
	static void BuildRader()
	{
		var dna = BuildDna();

		// The map stands in front of the mobility camera, whose rays pick the vehicles on it.
		var rader = Panel("Rader", eSCENETYPE.BILMO_RADER).AddComponent<RaderController>();
		rader.transform.localPosition = new Vector3(0f, 0f, 800f);
		var raders = Find<ApiRaderManager>();
		var area = Child(rader.gameObject, "RaderArea");
		raders.raderArea = area.transform;
		var circles = area.AddComponent<RaderCirclesMover>();
		circles.CircleObjs = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			circles.CircleObjs[i] = UIImage(area, "Circle" + i).gameObject;
		}
		circles.CircleSpeed = new[] { 0.1f, 0.15f, 0.2f };
		// The server is asked for twenty vehicles: twenty points, four a row.
		raders.raderAreaPos = new Transform[20];
		for (int i = 0; i < 20; i++)
		{
			raders.raderAreaPos[i] = Child(area, "Point" + i).transform;
			raders.raderAreaPos[i].localPosition = new Vector3((i % 4 - 1.5f) * 110f, 280f - i / 4 * 140f, 0f);
		}

		// The tabs pass their own button; sprite 1 marks the selected one.
		var tabs = Child(rader.gameObject, "Tabs");
		Button newTab = null, likeTab = null;
		newTab = UIButton(tabs, "NewBilmoButton", () => rader.ClickNewBilmo(newTab));
		likeTab = UIButton(tabs, "LikeRankingButton", () => rader.ClickLikeRanking(likeTab));
		Player.SetField(rader, "newBilmoButton", newTab);
		Player.SetField(rader, "likeRankingButton", likeTab);
		Player.SetField(rader, "buttonSprite", new[] { Resources.Load<Sprite>("Rader/TabOff"), Resources.Load<Sprite>("Rader/TabOn") });
		Player.SetField(rader, "raderUI", new[] { tabs });

		// A touch on a vehicle shows the vehicle view and its close button, which brings the radar back.
		var close = UIButton(rader.gameObject, "DnaCloseButton", rader.DisplayRaderUI).gameObject;
		close.SetActive(false);
		Player.SetField(rader, "mobimoDnaPanel", new[] { close, dna.gameObject });
		var ui = UIRoot.GetComponent<UIManager>();
		Player.SetField(ui, "m_RaderCtrl", rader);
		Player.SetField(ui, "m_MyPageContents", Find<MyPageContents>());
	}

	static MobilmoDnaController BuildDna()
	{
		var dna = Panel("Dna", eSCENETYPE.MOBILITY_DNA).AddComponent<MobilmoDnaController>();
		var go = dna.gameObject;
		Find<ApiDnaManager>().m_mobilmoDnaController = dna;

		// The scroll: the copy, its action parts, and the vehicles that use the tapped one.
		var scroll = Child(go, "Scroll");
		scroll.AddComponent<ScrollRect>();
		var content = Child(scroll, "Content");
		Player.SetField(dna, "mobilmoDnaPanelScroll", scroll);
		Player.SetField(dna, "dnaMobilmoArea", Child(content, "MobilmoArea").transform);
		Player.SetField(dna, "dnaOriginalArea", Child(content, "OriginalArea").transform);
		Player.SetField(dna, "dnaCobilmoArea", Child(content, "CobilmoArea").transform);

		dna.mobilmoNameText = UIText(go, "MobilmoName");
		dna.userNameText = UIText(go, "UserName");
		dna.prizedCntText = UIText(go, "PrizedCount");
		Player.SetField(dna, "emblemImage", UIImage(go, "Emblem"));
		Player.SetField(dna, "dnaEmblemArea", Child(go, "EmblemArea").transform);
		var noData = UIText(go, "NoDataText", "No data");
		noData.enabled = false;
		Find<ApiDnaManager>().dnaPanelText = new[] { UIText(go, "Title", "DNA"), noData };

		// The tiles that the view copies: an action part (its badge and label), a vehicle (its name), a medal.
		var prefabs = Child(go, "Prefabs");
		prefabs.SetActive(false);
		var tile = UIImage(prefabs, "ModuleArea").gameObject;
		UIText(UIImage(tile, "Badge").gameObject, "Text");
		Player.SetField(dna, "areaObj", tile);
		var mobilmoTile = Child(prefabs, "MobilmoArea");
		UIText(mobilmoTile, "Name");
		Player.SetField(dna, "mobilmoAreaObj", mobilmoTile);
		var medal = Child(prefabs, "EmblemItem");
		UIImage(medal, "Image");
		UIText(medal, "Text");
		Player.SetField(dna, "emblemAreaObj", medal);

		// The heart: a first tap opens the reactions, a second sends them.
		var reactions = Find<ApiReactionManager>();
		UIButton(go, "HeartButton", dna.ClickLikeButton);
		Player.SetField(reactions, "heartCntText", UIText(go, "HeartCount"));
		dna.reactionPanel = Child(go, "ReactionPanel");
		dna.reactionPanel.SetActive(false);
		reactions.FUNNYBtn = UIImage(dna.reactionPanel, "Funny").gameObject.AddComponent<Toggle>();
		reactions.AMAZINGBtn = UIImage(dna.reactionPanel, "Amazing").gameObject.AddComponent<Toggle>();
		reactions.CUTEBtn = UIImage(dna.reactionPanel, "Cute").gameObject.AddComponent<Toggle>();
		reactions.COOLBtn = UIImage(dna.reactionPanel, "Cool").gameObject.AddComponent<Toggle>();
		reactions.LIKEBtn = UIImage(dna.reactionPanel, "Like").gameObject.AddComponent<Toggle>();

		// The world's own view UI, which My Page's encounter hides: RecordMobility's close, and its copy
		// of the encountered vehicle into the builder.
		var records = Find<RecordMobility>();
		Player.SetField(records, "m_mobilmoDnaController", dna);
		var worldUI = UIButton(go, "WorldCloseButton", records.CloseMobilmoDnaUI).gameObject;
		UIButton(worldUI, "CopyButton", records.MobilityCopy);
		worldUI.SetActive(false);
		Find<WorldManager>().DnaUiList = new[] { worldUI };

		BuildFamilyTree(dna);
		return dna;
	}

	// My Page's family tree: the parent, the vehicle and its children, each an item that loads its vehicle;
	// and the close button of My Page's views.
	static void BuildFamilyTree(MobilmoDnaController dna)
	{
		var tree = Panel("DnaFamilyTree", eSCENETYPE.MOBILITY_DNA);
		var dnas = Find<ApiDnaManager>();
		Player.SetField(dnas, "_parentMobilityTransform", Child(tree, "Parent").transform);
		Player.SetField(dnas, "_myMobilityTransform", Child(tree, "Self").transform);
		Player.SetField(dnas, "contentChild", Child(tree, "Children").transform);
		var prefabs = Child(tree, "Prefabs");
		prefabs.SetActive(false);
		var item = Child(prefabs, "MobilityItem").AddComponent<MobilityItemGo>();
		Player.SetField(item, "mobilityName", UIText(item.gameObject, "Name"));
		Player.SetField(dnas, "_mobilityPrefab", item.gameObject);

		var contents = Find<MyPageContents>();
		var close = UIButton(tree, "CloseButton", contents.CloseMyPageDnaPanel).gameObject;
		close.SetActive(false);
		Player.SetField(contents, "m_mobilmoDnaController", dna);
		Player.SetField(contents, "mypageDnaCloseButton", close);
	}
}
