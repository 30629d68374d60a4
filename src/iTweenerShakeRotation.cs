/*
 * Fluent builder for an iTween rotation shake: chained setters record timing, the shake amount and
 * the local flag, and BuildHashtable adds amount and islocal to the base iTween arguments.
 */
using System.Collections;
using UnityEngine;

public class iTweenerShakeRotation : iTweener
{
    /// <summary>
    /// Shake amount; it stays at the base NOTHING value unless Amount is called, and is sent either
    /// way.
    /// </summary>
    public Vector3 _amount = NOTHING;
    public Vector3 _originalRotation = NOTHING;
    public bool _local = false;

    public iTweenerShakeRotation Subject(GameObject go)
    {
        // Re-casts the base setter's result so a chain can still reach Amount and IsLocal
        // afterwards.
        return base.Subject(go) as iTweenerShakeRotation;
    }

    public iTweenerShakeRotation Time(float time)
    {
        return base.Time(time) as iTweenerShakeRotation;
    }

    public iTweenerShakeRotation Speed(float speed)
    {
        return base.Speed(speed) as iTweenerShakeRotation;
    }

    public iTweenerShakeRotation Delay(float delay)
    {
        return base.Delay(delay) as iTweenerShakeRotation;
    }

    public iTweenerShakeRotation EaseType(iTween.EaseType easeType)
    {
        return base.EaseType(easeType) as iTweenerShakeRotation;
    }

    public iTweenerShakeRotation Looptype(iTween.LoopType loopType)
    {
        return base.Looptype(loopType) as iTweenerShakeRotation;
    }

    public iTweenerShakeRotation IgnoreTimeScale(bool ignore)
    {
        return base.IgnoreTimeScale(ignore) as iTweenerShakeRotation;
    }

    public iTweenerShakeRotation StopOthers(bool stop)
    {
        return base.StopOthers(stop) as iTweenerShakeRotation;
    }

    public iTweenerShakeRotation Amount(Vector3 amount)
    {
        _amount = amount;
        return this;
    }

    public iTweenerShakeRotation IsLocal(bool local)
    {
        _local = local;
        return this;
    }

    protected override Hashtable BuildHashtable()
    {
        Hashtable ht = base.BuildHashtable();

        ht.Add("amount", _amount);
        // Both keys are always added; islocal is sent even when false, unlike RotateTo, which
        // omits it.
        ht.Add("islocal", _local);
        return ht;
    }
}
