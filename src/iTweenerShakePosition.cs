/*
 * Fluent builder for an iTween position shake: chained setters record timing, the shake amount,
 * local and orientation options, a look target, a look time and an axis, and BuildHashtable turns
 * them into iTween arguments. Amount, islocal and orienttopath are always sent; the look and axis
 * options are added only when they differ from their defaults.
 */
using System.Collections;
using UnityEngine;

public class iTweenerShakePosition : iTweener
{
    public Vector3 _amount = NOTHING;
    public Vector3 _originalPosition = NOTHING;
    public bool _local = false;
    public bool _orientToPath = false;
    public Vector3 _lookTarget = NOTHING;
    public float _lookTime = 0;
    public string _axis = string.Empty;

    public iTweenerShakePosition Subject(GameObject go)
    {
        // Re-casts the base setter's result so chained calls keep this type's shake setters.
        return base.Subject(go) as iTweenerShakePosition;
    }

    public iTweenerShakePosition Time(float time)
    {
        return base.Time(time) as iTweenerShakePosition;
    }

    public iTweenerShakePosition Speed(float speed)
    {
        return base.Speed(speed) as iTweenerShakePosition;
    }

    public iTweenerShakePosition Delay(float delay)
    {
        return base.Delay(delay) as iTweenerShakePosition;
    }

    public iTweenerShakePosition EaseType(iTween.EaseType easeType)
    {
        return base.EaseType(easeType) as iTweenerShakePosition;
    }

    public iTweenerShakePosition Looptype(iTween.LoopType loopType)
    {
        return base.Looptype(loopType) as iTweenerShakePosition;
    }

    public iTweenerShakePosition IgnoreTimeScale(bool ignore)
    {
        return base.IgnoreTimeScale(ignore) as iTweenerShakePosition;
    }

    public iTweenerShakePosition StopOthers(bool stop)
    {
        return base.StopOthers(stop) as iTweenerShakePosition;
    }

    public iTweenerShakePosition Amount(Vector3 amount)
    {
        _amount = amount;
        return this;
    }

    public iTweenerShakePosition IsLocal(bool local)
    {
        _local = local;
        return this;
    }

    public iTweenerShakePosition OrientToPath(bool orientToPath)
    {
        _orientToPath = orientToPath;
        return this;
    }

    public iTweenerShakePosition LookTarget(Vector3 lookTarget)
    {
        _lookTarget = lookTarget;
        return this;
    }

    public iTweenerShakePosition LookTime(float lookTime)
    {
        _lookTime = lookTime;
        return this;
    }

    public iTweenerShakePosition Axis(string axis)
    {
        _axis = axis;
        return this;
    }

    protected override Hashtable BuildHashtable()
    {
        Hashtable ht = base.BuildHashtable();

        ht.Add("amount", _amount);
        ht.Add("islocal", _local);
        ht.Add("orienttopath", _orientToPath);

        // NOTHING marks an unset look target, so a look target equal to that value is never sent.
        if (_lookTarget != NOTHING)
            ht.Add("looktarget", _lookTarget);
        // A look time of exactly 0 counts as unset and is left out.
        if (_lookTime != 0)
            ht.Add("looktime", _lookTime);

        // Only a string equal to string.Empty is skipped; a null axis passes this test and is
        // added.
        if (_axis != string.Empty)
            ht.Add("axis", _axis);

        return ht;
    }
}
