// Stand-in for DOTween (Demigiant): the Ease, LoopType and RotateMode enums, with the values the game uses.
namespace DG.Tweening
{
    /// <summary>
    /// Linear is 0 here; in DOTween's Ease, Unset is 0.
    /// </summary>
    public enum Ease
    {
        Linear,
        InOutSine,
        InBack,
        OutBack,
        OutQuad
    }

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum RotateMode
    {
        Fast,
        LocalAxisAdd
    }
}
