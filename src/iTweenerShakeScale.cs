/*
 * Fluent builder for an iTween scale shake: chained setters record timing, the shake amount and a
 * local flag, and BuildHashtable adds amount and islocal to the base iTween arguments.
 */
using System.Collections;
using UnityEngine;

public class iTweenerShakeScale : iTweener
{
    public Vector3 _amount = NOTHING;
    public Vector3 _originalScale = NOTHING;
    /// <summary>
    /// Sent as islocal whatever its value; it defaults to false.
    /// </summary>
    public bool _local = false;

    public iTweenerShakeScale Subject(GameObject go)
    {
        // Re-casts the base setter's result so chained calls keep Amount and IsLocal available.
        return base.Subject(go) as iTweenerShakeScale;
    }

    public iTweenerShakeScale Time(float time)
    {
        return base.Time(time) as iTweenerShakeScale;
    }

    public iTweenerShakeScale Speed(float speed)
    {
        return base.Speed(speed) as iTweenerShakeScale;
    }

    public iTweenerShakeScale Delay(float delay)
    {
        return base.Delay(delay) as iTweenerShakeScale;
    }

    public iTweenerShakeScale EaseType(iTween.EaseType easeType)
    {
        return base.EaseType(easeType) as iTweenerShakeScale;
    }

    public iTweenerShakeScale Looptype(iTween.LoopType loopType)
    {
        return base.Looptype(loopType) as iTweenerShakeScale;
    }

    public iTweenerShakeScale IgnoreTimeScale(bool ignore)
    {
        return base.IgnoreTimeScale(ignore) as iTweenerShakeScale;
    }

    public iTweenerShakeScale StopOthers(bool stop)
    {
        return base.StopOthers(stop) as iTweenerShakeScale;
    }

    public iTweenerShakeScale Amount(Vector3 amount)
    {
        _amount = amount;
        return this;
    }

    public iTweenerShakeScale IsLocal(bool local)
    {
        _local = local;
        return this;
    }

    protected override Hashtable BuildHashtable()
    {
        Hashtable ht = base.BuildHashtable();

        // Amount is added unconditionally, so if Amount was never called, the NOTHING default is
        // sent.
        ht.Add("amount", _amount);
        ht.Add("islocal", _local);
        return ht;
    }
}
