/*
 * Configures a punch-rotation tween through chained setters and builds its Hashtable from the
 * amount and an islocal flag.
 */
using System.Collections;
using UnityEngine;

public class iTweenerPunchRotation : iTweener {
  public Vector3 _amount = NOTHING;
  public Vector3 _originalRotation = NOTHING;
  public bool _local;

  /// <summary>
  /// Each hiding setter delegates to the base and casts back with as, so chaining keeps the
  /// punch-rotation setters available. A base result of another type would become null.
  /// </summary>
  public new iTweenerPunchRotation Subject(GameObject go) {
    return base.Subject(go) as iTweenerPunchRotation;
  }

  public new iTweenerPunchRotation Time(float time) {
    return base.Time(time) as iTweenerPunchRotation;
  }

  public new iTweenerPunchRotation Speed(float speed) {
    return base.Speed(speed) as iTweenerPunchRotation;
  }

  public new iTweenerPunchRotation Delay(float delay) {
    return base.Delay(delay) as iTweenerPunchRotation;
  }

  public new iTweenerPunchRotation EaseType(iTween.EaseType easeType) {
    return base.EaseType(easeType) as iTweenerPunchRotation;
  }

  public new iTweenerPunchRotation Looptype(iTween.LoopType loopType) {
    return base.Looptype(loopType) as iTweenerPunchRotation;
  }

  public new iTweenerPunchRotation IgnoreTimeScale(bool ignore) {
    return base.IgnoreTimeScale(ignore) as iTweenerPunchRotation;
  }

  public new iTweenerPunchRotation StopOthers(bool stop) {
    return base.StopOthers(stop) as iTweenerPunchRotation;
  }

  public iTweenerPunchRotation Amount(Vector3 amount) {
    _amount = amount;
    return this;
  }

  public iTweenerPunchRotation IsLocal(bool local) {
    _local = local;
    return this;
  }

  protected override Hashtable BuildHashtable() {
    var hash = base.BuildHashtable();
    hash.Add("amount", _amount);
    // islocal is always sent, false included, unlike the punch-position tween, which sends a space
    // value instead.
    hash.Add("islocal", _local);
    return hash;
  }
}
