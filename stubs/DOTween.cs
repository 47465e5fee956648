// A stand-in for DOTween: the scripts only name its namespace in a using, and call nothing of it.
namespace DG.Tweening
{
    public static class DOTween { }
}
