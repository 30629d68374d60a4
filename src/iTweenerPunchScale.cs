/*
 * Configures a punch-scale tween through chained setters and builds its Hashtable from the base
 * table plus amount and islocal.
 */
using System.Collections;
using UnityEngine;

public class iTweenerPunchScale : iTweener {
  public Vector3 _amount = NOTHING;
  public Vector3 _originalScale = NOTHING;
  public bool _local;

  public new iTweenerPunchScale Subject(GameObject go) {
    return base.Subject(go) as iTweenerPunchScale;
  }

  public new iTweenerPunchScale Time(float time) {
    return base.Time(time) as iTweenerPunchScale;
  }

  public new iTweenerPunchScale Speed(float speed) {
    return base.Speed(speed) as iTweenerPunchScale;
  }

  public new iTweenerPunchScale Delay(float delay) {
    return base.Delay(delay) as iTweenerPunchScale;
  }

  public new iTweenerPunchScale EaseType(iTween.EaseType easeType) {
    return base.EaseType(easeType) as iTweenerPunchScale;
  }

  public new iTweenerPunchScale Looptype(iTween.LoopType loopType) {
    return base.Looptype(loopType) as iTweenerPunchScale;
  }

  public new iTweenerPunchScale IgnoreTimeScale(bool ignore) {
    return base.IgnoreTimeScale(ignore) as iTweenerPunchScale;
  }

  public new iTweenerPunchScale StopOthers(bool stop) {
    return base.StopOthers(stop) as iTweenerPunchScale;
  }  
  /// <summary>
  /// Amount stores the vector as given, and the PunchScale extension passes its argument through
  /// unchanged.
  /// </summary>
  public iTweenerPunchScale Amount(Vector3 amount) {
    _amount = amount;
    return this;
  }
  public iTweenerPunchScale IsLocal(bool local) {
    _local = local;
    return this;
  }

  protected override Hashtable BuildHashtable() {
    var hash = base.BuildHashtable();
    // Both keys are added every time, so the base table must not already hold amount or islocal,
    // because Hashtable.Add throws on a duplicate key.
    hash.Add("amount", _amount);
    hash.Add("islocal", _local);
    return hash;
  }
}
