using UnityEngine;
using UnityEngine.UI;

// The title screen: the logo, the three panels that the intro fades (the start panel with its
// button, the sub panel with the gloss line, the terms link), TitleAnimator and TitleLogin.
public static partial class GameStart
{
	static void BuildTitle()
	{
		var title = Panel("Title", eSCENETYPE.TITLE);
		title.SetActive(true);
		var animator = title.AddComponent<TitleAnimator>();
		var login = title.AddComponent<TitleLogin>();
		animator.PlanetsTime = 8f;
		animator.TitleLogoTime = 1f;
		animator.SubPanelTime = 1f;

		var logo = UIImage(title, "TitleLogo");
		logo.color = new Color(1f, 1f, 1f, 0f);
		animator.TitleLogo = logo.gameObject;

		var startPanel = TitlePanel(title, "StartPanel", 1f);
		animator.StartButtonEvent = Hook(UIImage(startPanel.gameObject, "StartButton").gameObject, login.OnStart);

		var subPanel = TitlePanel(title, "SubPanel", 0f);
		var line = Child(subPanel.gameObject, "Line");
		line.AddComponent<RawImage>();
		animator.LineAnimator = line.AddComponent<LineAnimator>();
		animator.LineAnimator.MoveUV = new Vector2(-1f, 1f);

		var linkPanel = TitlePanel(title, "LinkPanel", 1f);
		var link = linkPanel.gameObject.AddComponent<TitlePanelLinkItem>();
		link.TermsOfUseLinkText = UIText(linkPanel.gameObject, "TermsOfUse", "Terms of Use");
		link.TermsOfUseLinkText.enabled = false;
		link.TermsOfUseLinkText.raycastTarget = false;
		animator.TermsOfLinkEvent = Hook(link.TermsOfUseLinkText.gameObject, login.OnMoveToRegulation);

		animator.Items = new[] { startPanel, subPanel, linkPanel };
		Find<GameManager>().m_TitleAnimator = animator;
	}

	// A panel of the title that fades through its CanvasGroup, from alpha.
	static TitlePanelItem TitlePanel(GameObject title, string name, float alpha)
	{
		var go = Child(title, name);
		go.AddComponent<CanvasGroup>().alpha = alpha;
		return go.AddComponent<TitlePanelItem>();
	}
}
