using pumpkin.display;
using pumpkin.tweener;
using UnityEngine;

/// <summary>
/// Main menu that MenuSystem hands over to on the same object once its launch screen has faded out.
/// </summary>
public class MenuMain : MovieClipOverlayCameraBehaviour
{
    // Fields
    public MovieClip mainMenu;

    // Methods
    public void showMenu()
    {
        if (this.mainMenu == null)
        {
            this.mainMenu = new MovieClip("uniSWF/Examples/common/swf/menu.swf:main_menu");
            base.stage.addChild(this.mainMenu);
            pumpkin.ui.ScreenUtils.center(base.stage, this.mainMenu);
        }
        this.mainMenu.alpha = 0f;
        Tweener.addTween(this.mainMenu, Tweener.Hash("alpha", 1f, "time", 1f, "delay", 0f));
    }
}
