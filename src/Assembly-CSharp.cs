public enum AnimationEventType
{
    BEFORE_START,
    AFTER_END
}


#region CarController

[System.Serializable]
public enum CarControlType
{
    /// <summary>
    /// Unity serializes this enum as integers, so renumbering changes which scheme existing scenes
    /// and prefabs select.
    /// </summary>
    ACCELERATION = 0,
    WHEEL = 1,
    BUTTONS = 2,
}

#endregion

#region GameManager

/// <summary>
/// Хранит ссылки на объекты экранов игры
/// </summary>
[System.Serializable]
public struct UiScreens
{
    public CanvasAlpha garageScreen; // Экран гаража
    public CanvasAlpha gamePlayScreen; // Экран игры
    public CanvasAlpha pauseScreen; // Экран паузы
    public CanvasAlpha refuelScreen; //экран заправки
    public CanvasAlpha loadingScreen; // Экран загрузки, перед выбором машины и трассы
}
#endregion
