/*
 * Configures a punch-position tween through chained setters and packs the settings into a
 * Hashtable. Amount and space are always sent, and the look and axis settings only when set.
 */
using System.Collections;
using UnityEngine;

public class iTweenerPunchPosition : iTweener {
  public Vector3 _amount = NOTHING;
  public Vector3 _originalPosition = NOTHING;
  /// <summary>
  /// Space.Self is the default, so the punch is local unless IsLocal(false) is called.
  /// </summary>
  public Space _space = Space.Self;
  public float _lookTime;
  public Vector3 _lookTarget = NOTHING;
  public string _axis = string.Empty;

  public new iTweenerPunchPosition Subject(GameObject go) {
    return base.Subject(go) as iTweenerPunchPosition;
  }

  public new iTweenerPunchPosition Time(float time) {
    return base.Time(time) as iTweenerPunchPosition;
  }

  public new iTweenerPunchPosition Speed(float speed) {
    return base.Speed(speed) as iTweenerPunchPosition;
  }

  public new iTweenerPunchPosition Delay(float delay) {
    return base.Delay(delay) as iTweenerPunchPosition;
  }

  public new iTweenerPunchPosition EaseType(iTween.EaseType easeType) {
    return base.EaseType(easeType) as iTweenerPunchPosition;
  }

  public new iTweenerPunchPosition Looptype(iTween.LoopType loopType) {
    return base.Looptype(loopType) as iTweenerPunchPosition;
  }

  public new iTweenerPunchPosition IgnoreTimeScale(bool ignore) {
    return base.IgnoreTimeScale(ignore) as iTweenerPunchPosition;
  }

  public new iTweenerPunchPosition StopOthers(bool stop) {
    return base.StopOthers(stop) as iTweenerPunchPosition;
  }

  public iTweenerPunchPosition Amount(Vector3 amount) {
    _amount = amount;
    return this;
  }

  public iTweenerPunchPosition IsLocal(bool local) {
    // This tween's table carries the setting as a space entry, not as an islocal flag.
    if (local) {
      _space = Space.Self;
    } else {
      _space = Space.World;
    }
    return this;
  }

  public iTweenerPunchPosition LookTarget(Vector3 lookTarget) {
    _lookTarget = lookTarget;
    return this;
  }

  public iTweenerPunchPosition LookTime(float lookTime) {
    _lookTime = lookTime;
    return this;
  }

  public iTweenerPunchPosition Axis(string axis) {
    _axis = axis;
    return this;
  }

  protected override Hashtable BuildHashtable() {
    var hash = base.BuildHashtable();
    hash.Add("amount", _amount);
    hash.Add("space", _space);

    // The look target is sent only when it differs from the NOTHING default, so setting it to that
    // same value has no effect.
    if (_lookTarget != NOTHING) {
      hash.Add("looktarget", _lookTarget);
    }

    // A zero look time and an empty axis are treated as unset and are left out of the table.
    if (_lookTime != 0) {
      hash.Add("looktime", _lookTime);
    }

    if (_axis != string.Empty) {
      hash.Add("axis", _axis);
    }

    return hash;
  }
}
