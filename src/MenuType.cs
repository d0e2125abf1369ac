/// <summary>
/// Three enums; MenuType tags each Dock csPanelMenu page as Menu or Prepare.
/// </summary>
public enum MenuType
{
    Menu,
    Prepare
}

public enum OldMenuType
{
    Game,
    Pause,
    BestScore
}

public enum SelectType
{
    None,
    Pause,
    Continue,
    Back
}
