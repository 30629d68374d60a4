/*
 * Configures a move tween through chained setters and turns that configuration into the Hashtable
 * the tween engine reads. Base setters are re-declared to return this type, so a chain keeps
 * access to the move-specific setters. BuildHashtable extends the base table with the target and
 * any optional settings.
 */
using System.Collections;
using UnityEngine;

public class iTweenerMoveTo : iTweener {
  public Vector3 _targetPosition = NOTHING;
  public Vector3[] _targetPositions;
  public Vector3 _originalPosition = NOTHING;
  public bool _local;
  public bool _moveToPath = true;
  public float _lookAhead;
  public float _lookTime;
  public bool _orientToPath;
  public string _axis = string.Empty;

  /// <summary>
  /// The as cast yields null if the base call returns an object not of this type, and these hiding
  /// methods apply only when called through an iTweenerMoveTo reference.
  /// </summary>
  public new iTweenerMoveTo Subject(GameObject go) {
    return base.Subject(go) as iTweenerMoveTo;
  }

  public new iTweenerMoveTo Time(float time) {
    return base.Time(time) as iTweenerMoveTo;
  }

  public new iTweenerMoveTo Speed(float speed) {
    return base.Speed(speed) as iTweenerMoveTo;
  }

  public new iTweenerMoveTo Delay(float delay) {
    return base.Delay(delay) as iTweenerMoveTo;
  }

  public new iTweenerMoveTo EaseType(iTween.EaseType easeType) {
    return base.EaseType(easeType) as iTweenerMoveTo;
  }

  public new iTweenerMoveTo Looptype(iTween.LoopType loopType) {
    return base.Looptype(loopType) as iTweenerMoveTo;
  }

  public new iTweenerMoveTo IgnoreTimeScale(bool ignore) {
    return base.IgnoreTimeScale(ignore) as iTweenerMoveTo;
  }
  public new iTweenerMoveTo StopOthers(bool stop) {
    return base.StopOthers(stop) as iTweenerMoveTo;
  }
  public iTweenerMoveTo TargetPosition(Vector3 target) {
    _targetPosition = target;
    return this;
  }

  /// <summary>
  /// A non-null path takes priority over TargetPosition when the table is built.
  /// </summary>
  public iTweenerMoveTo TargetPositions(Vector3[] path) {
    _targetPositions = path;
    return this;
  }

  public iTweenerMoveTo MoveToPath(bool moveToPath) {
    _moveToPath = moveToPath;
    return this;
  }

  public iTweenerMoveTo IsLocal(bool local) {
    _local = local;
    return this;
  }

  public iTweenerMoveTo LookAhead(float lookAhead) {
    _lookAhead = lookAhead;
    return this;
  }

  public iTweenerMoveTo LookTime(float lookTime) {
    _lookTime = lookTime;
    return this;
  }

  public iTweenerMoveTo OrientToPath(bool orientToPath) {
    _orientToPath = orientToPath;
    return this;
  }

  public iTweenerMoveTo Axis(string axis) {
    _axis = axis;
    return this;
  }

  protected override Hashtable BuildHashtable() {
    var hash = base.BuildHashtable();
    // Set up specifics for this tween type
    if (_targetPositions == null) {
      hash.Add("position", _targetPosition);
    } else {
      hash.Add("path", _targetPositions);
      hash.Add("movetopath", _moveToPath);
    }

    // Optional keys are added only when they differ from their defaults (false, zero, empty), but
    // orienttopath is always sent.
    if (_local) {
      hash.Add("islocal", _local);
    }

    if (_lookAhead != 0) {
      hash.Add("lookahead", _lookAhead);
    }

    if (_lookTime != 0) {
      hash.Add("looktime", _lookTime);
    }

    hash.Add("orienttopath", _orientToPath);

    if (_axis != string.Empty) {
      hash.Add("axis", _axis);
    }

    return hash;
  }

}
