/*
 * Fluent builder for an iTween scale-to tween: chained setters record the subject, timing and
 * target scale, and BuildHashtable adds that scale to the base iTween arguments.
 */
using System.Collections;
using UnityEngine;

public class iTweenerScaleTo : iTweener
{
    public Vector3 _targetScale = NOTHING;
    public Vector3 _originalScale = NOTHING;

    public iTweenerScaleTo Subject(GameObject go)
    {
        // Re-casts the base setter's result so a chain can still reach TargetScale afterwards.
        return base.Subject(go) as iTweenerScaleTo;
    }

    public iTweenerScaleTo Time(float time)
    {
        return base.Time(time) as iTweenerScaleTo;
    }

    public iTweenerScaleTo Speed(float speed)
    {
        return base.Speed(speed) as iTweenerScaleTo;
    }

    public iTweenerScaleTo Delay(float delay)
    {
        return base.Delay(delay) as iTweenerScaleTo;
    }

    public iTweenerScaleTo EaseType(iTween.EaseType easeType)
    {
        return base.EaseType(easeType) as iTweenerScaleTo;
    }

    public iTweenerScaleTo Looptype(iTween.LoopType loopType)
    {
        return base.Looptype(loopType) as iTweenerScaleTo;
    }

    public iTweenerScaleTo IgnoreTimeScale(bool ignore)
    {
        return base.IgnoreTimeScale(ignore) as iTweenerScaleTo;
    }

    public iTweenerScaleTo StopOthers(bool stop)
    {
        return base.StopOthers(stop) as iTweenerScaleTo;
    }

    public iTweenerScaleTo TargetScale(Vector3 target)
    {
        _targetScale = target;
        return this;
    }

    protected override Hashtable BuildHashtable()
    {
        Hashtable ht = base.BuildHashtable();

        // The scale key is added unconditionally, so if TargetScale was never called, the field's
        // NOTHING default is sent.
        ht.Add("scale", _targetScale);
        return ht;
    }
}
