// Stand-in for the EasyTween asset-store package: opening or closing shows or hides the object at once; nothing is drawn.
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public AnimationParts animationParts = new AnimationParts();
    public float duration;
    public bool unscaledTime;

    public void OpenCloseObjectAnimation() => gameObject.SetActive(!gameObject.activeSelf);
    public void SetAnimatioDuration(float duration) => this.duration = duration;
    public void SetUnscaledTimeAnimation(bool unscaled) => unscaledTime = unscaled;
}

public class AnimationParts
{
    public PositionAnimation PositionPropetiesAnim = new PositionAnimation();
}

public class PositionAnimation
{
    public Vector3 positionEnd;

    public void SetPosEnd(Vector3 end, Transform parent) => positionEnd = end;
}
