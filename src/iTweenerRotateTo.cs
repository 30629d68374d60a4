/*
 * Fluent builder for an iTween rotate-to tween whose target is either a fixed Vector3 or a
 * Transform; BuildHashtable adds that target and, when requested, the local flag to the base
 * iTween arguments.
 */
using System.Collections;
using UnityEngine;

public class iTweenerRotateTo : iTweener
{
    public Vector3 _targetRotation = NOTHING;
    public Vector3 _originalRotation = NOTHING;
    public Transform _targetTransform = null;
    public bool _local = false;

    public iTweenerRotateTo Subject(GameObject go)
    {
        // Re-casts the base setter's result so chained calls keep this type's rotation setters
        // available.
        return base.Subject(go) as iTweenerRotateTo;
    }

    public iTweenerRotateTo Time(float time)
    {
        return base.Time(time) as iTweenerRotateTo;
    }

    public iTweenerRotateTo Speed(float speed)
    {
        return base.Speed(speed) as iTweenerRotateTo;
    }

    public iTweenerRotateTo Delay(float delay)
    {
        return base.Delay(delay) as iTweenerRotateTo;
    }

    public iTweenerRotateTo EaseType(iTween.EaseType easeType)
    {
        return base.EaseType(easeType) as iTweenerRotateTo;
    }

    public iTweenerRotateTo Looptype(iTween.LoopType loopType)
    {
        return base.Looptype(loopType) as iTweenerRotateTo;
    }

    public iTweenerRotateTo IgnoreTimeScale(bool ignore)
    {
        return base.IgnoreTimeScale(ignore) as iTweenerRotateTo;
    }

    public iTweenerRotateTo StopOthers(bool stop)
    {
        return base.StopOthers(stop) as iTweenerRotateTo;
    }

    public iTweenerRotateTo TargetRotation(Vector3 target)
    {
        _targetRotation = target;
        return this;
    }

    public iTweenerRotateTo TargetRotation(Transform target)
    {
        // While non-null, this takes priority over any vector in BuildHashtable, whichever
        // overload was called last.
        _targetTransform = target;
        return this;
    }

    public iTweenerRotateTo IsLocal(bool local)
    {
        _local = local;
        return this;
    }

    protected override Hashtable BuildHashtable()
    {
        Hashtable ht = base.BuildHashtable();

        // Unlike RotateBy, the Transform object itself goes into the table rather than a vector
        // taken from it.
        if (_targetTransform == null)
            ht.Add("rotation", _targetRotation);
        else
            ht.Add("rotation", _targetTransform);

        // islocal is added only when true, so a false value leaves the key out of the table.
        if (_local)
            ht.Add("islocal", _local);
        return ht;
    }
}
