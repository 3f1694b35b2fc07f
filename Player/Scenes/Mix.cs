// Scenes of part "mix" (shared/PARTS.md): scene name -> the objects it holds (see SceneTable.cs).
namespace Player
{
	public static partial class SceneTable
	{
		static readonly Scene[] mixScenes =
		{
			// "UI Root (2D)" holds the screens (CUIManager's parts); CMix (namespace MIX) runs the
			// atelier, finds the scene's "TopMenu" (BtnBaseL/R, Menu_0..8 with their badges, PotArrow)
			// and its event manager takes the event controller's parts from "EventController".
			// The screen mask (CUIScreenMask) is off until a screen puts it on. The top menu's buttons
			// (Menu_0..8) report to the atelier's menu (part MIX_MENU).
			new Scene("Mix", "UI Root (2D)=", "-UI Root (2D)/Camera/Anchor/Panel/ScreenMask", "EventController=", "Mix=MIX.CMix", "TopMenu=",
				"@TopMenu/Menu_0:CUIOnClick.uiPartsId=MIX_MENU", "@TopMenu/Menu_1:CUIOnClick.uiPartsId=MIX_MENU",
				"@TopMenu/Menu_2:CUIOnClick.uiPartsId=MIX_MENU", "@TopMenu/Menu_3:CUIOnClick.uiPartsId=MIX_MENU",
				"@TopMenu/Menu_4:CUIOnClick.uiPartsId=MIX_MENU", "@TopMenu/Menu_5:CUIOnClick.uiPartsId=MIX_MENU",
				"@TopMenu/Menu_6:CUIOnClick.uiPartsId=MIX_MENU", "@TopMenu/Menu_7:CUIOnClick.uiPartsId=MIX_MENU",
				"@TopMenu/Menu_8:CUIOnClick.uiPartsId=MIX_MENU"),
		};
	}
}
