/*
 * Fluent builder for an iTween rotate-by tween: chained setters record the subject, timing and
 * rotation settings, and BuildHashtable adds the rotation amount and space to the base iTween
 * arguments.
 */
using System.Collections;
using UnityEngine;

public class iTweenerRotateBy : iTweener
{
    /// <summary>
    /// Rotation amount used when no transform is set; it defaults to the base NOTHING value.
    /// </summary>
    public Vector3 _targetRotation = NOTHING;
    public Vector3 _originalRotation = NOTHING;
    public Transform _targetTransform = null;
    public Space _space = Space.World;

    public iTweenerRotateBy Subject(GameObject go)
    {
        // Each base setter's result is re-cast to this type so a chain can keep calling the
        // rotation-specific setters after it.
        return base.Subject(go) as iTweenerRotateBy;
    }

    public iTweenerRotateBy Time(float time)
    {
        return base.Time(time) as iTweenerRotateBy;
    }

    public iTweenerRotateBy Speed(float speed)
    {
        return base.Speed(speed) as iTweenerRotateBy;
    }

    public iTweenerRotateBy Delay(float delay)
    {
        return base.Delay(delay) as iTweenerRotateBy;
    }

    public iTweenerRotateBy EaseType(iTween.EaseType easeType)
    {
        return base.EaseType(easeType) as iTweenerRotateBy;
    }

    public iTweenerRotateBy Looptype(iTween.LoopType loopType)
    {
        return base.Looptype(loopType) as iTweenerRotateBy;
    }

    public iTweenerRotateBy IgnoreTimeScale(bool ignore)
    {
        return base.IgnoreTimeScale(ignore) as iTweenerRotateBy;
    }

    public iTweenerRotateBy StopOthers(bool stop)
    {
        return base.StopOthers(stop) as iTweenerRotateBy;
    }

    public iTweenerRotateBy TargetRotation(Vector3 target)
    {
        _targetRotation = target;
        return this;
    }

    public iTweenerRotateBy TargetRotation(Transform target)
    {
        // Stored apart from the vector, so a set transform wins in BuildHashtable whichever
        // overload was called last; its euler angles are the amount, as iTween takes only a vector.
        _targetTransform = target;
        return this;
    }

    public iTweenerRotateBy IsLocal(bool local)
    {
        // True maps to Space.Self and false to Space.World, which is also the field's default.
        if (local)
            _space = Space.Self;
        else
            _space = Space.World;

        return this;
    }

    protected override Hashtable BuildHashtable()
    {
        Hashtable ht = base.BuildHashtable();

        // A null _targetTransform falls back to the stored vector, so passing null to the
        // transform overload brings the vector back into use.
        if (_targetTransform == null)
            ht.Add("amount", _targetRotation);
        else
            ht.Add("amount", _targetTransform.eulerAngles);

        // Space is always sent, even when it is left at World.
        ht.Add("space", _space);

        return ht;
    }
}
