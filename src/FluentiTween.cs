using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Provides all iTween extensions.
/// </summary>
public static class iTweenExtensions {
  #region Rotate

  /// <summary>
  /// Returns a tweener that will rotate a game object by the given amount over time.
  /// Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The game object to tween.</param>
  /// <param name="rotationAmount">The amount to rotate by.</param>
  /// <returns>The rotateby tweener.</returns>
  public static iTweenerRotateBy RotateBy(this GameObject go, Vector3 rotationAmount) {
    // Every call adds a new tweener component to go, so repeated calls leave one component per
    // call on the object.
    var rotateBy = go.AddComponent<iTweenerRotateBy>();
    // Degrees are scaled to full turns, which is how iTween's RotateBy measures its amount. For
    // example, (0, 360, 0) becomes (0, 1, 0), one turn about y.
    rotationAmount /= 360.0f;
    rotateBy.Subject(go);
    rotateBy.type = iTweener.TweenType.RotateBy;
    rotateBy.TargetRotation(rotationAmount);
    return rotateBy;
  }
  /// <summary>
  /// Returns the tweener that will rotate a game object by the given amount over time.
  /// Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The game object to tween.</param>
  /// <param name="targetTransform">The transform to rotate to.</param>
  /// <returns>The rotate by tweener.</returns>
  public static iTweenerRotateBy RotateBy(this GameObject go, Transform targetTransform) {
    // The transform goes to TargetRotation without the degree-to-turn scaling used in the Vector3
    // overload.
    var rotateBy = go.AddComponent<iTweenerRotateBy>();
    rotateBy.Subject(go);
    rotateBy.type = iTweener.TweenType.RotateBy;
    rotateBy.TargetRotation(targetTransform);
    return rotateBy;
  }
  /// <summary>
  /// Returns the tweener that will rotate a game object to the given amount over time.
  /// Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The game object to tween.</param>
  /// <param name="targetRotation">The rotation to rotate to.</param>
  /// <returns>The rotate to tweener.</returns>
  public static iTweenerRotateTo RotateTo(this GameObject go, Vector3 targetRotation) {
    var rotateTo = go.AddComponent<iTweenerRotateTo>();
    rotateTo.Subject(go);
    rotateTo.type = iTweener.TweenType.RotateTo;
    rotateTo.TargetRotation(targetRotation);
    return rotateTo;
  }
  #endregion

  #region Move

  /// <summary>
  /// Returns a tweener that will move to the given game object.
  /// Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The move to tweener.</param>
  /// <param name="target">The target transform.</param>
  /// <returns>The tweener.</returns>
  public static iTweenerMoveTo MoveTo(this GameObject go, Transform target) {
    // target.position is read once here. The tween aims at that point and does not follow the
    // transform if it moves later. A null target throws before any component is added.
    return go.MoveTo(target.position);
  }

  /// <summary>
  /// Returns a tweener that will move to the given position.
  /// Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The move to tweener.</param>
  /// <param name="targetPosition">The target position.</param>
  /// <returns>The tweener.</returns>
  public static iTweenerMoveTo MoveTo(this GameObject go, Vector3 targetPosition) {
    var moveTo = go.AddComponent<iTweenerMoveTo>();
    moveTo.Subject(go);
    moveTo.type = iTweener.TweenType.MoveTo;
    moveTo.TargetPosition(targetPosition);
    return moveTo;
  }

  /// <summary>
  /// Returns a tweenerthat will lob to the given game object.
  /// Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The lob to tweener.</param>
  /// <param name="begin">The starting position</param>
  /// <param name="end">The ending position</param>
  /// <param name="yOffset">How high to go in the middle.</param>
  /// <returns>The tweener.</returns>
  public static iTweenerMoveTo LobTo(
    this GameObject go,
    Vector3 begin,
    Vector3 end,
    float yOffset = 2f
  ) {
    // This builds a three-point path for iTween to curve through: begin, a middle point, then end.
    var path = new Vector3[3];
    path[0] = begin;
    path[2] = end;
    // The middle is the halfway point of begin and end, passed through yAdd with yOffset. For
    // begin (0, 0, 0) and end (4, 0, 2), the Lerp gives (2, 0, 1).
    path[1] = Vector3.Lerp(path[0], path[2], 0.5f).yAdd(yOffset);
    // This goes through the path overload, so the tween is built with "path" rather than
    // "position".
    return go.MoveTo(path);
  }

  /// <summary>
  /// Returns a tweener that will move to the given game object.
  /// Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The move to tweener.</param>
  /// <param name="path">The target path.</param>
  /// <returns>The tweener.</returns>
  // ReSharper disable once InconsistentNaming
  public static iTweenerMoveTo MoveTo(this GameObject go, Vector3[] path) {
    var moveTo = go.AddComponent<iTweenerMoveTo>();
    moveTo.Subject(go);
    moveTo.type = iTweener.TweenType.MoveTo;
    // A null path leaves _targetPositions null, and BuildHashtable then sends the single
    // _targetPosition instead.
    moveTo.TargetPositions(path);
    return moveTo;
  }
  #endregion

  #region Scale

  /// <summary>
  /// Returns a tweener that will scale the given game object to the given scale
  /// over time. Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The game object to scale.</param>
  /// <param name="targetScale">The target scale.</param>
  /// <returns>The scale to tweener.</returns>
  public static iTweenerScaleTo ScaleTo(this GameObject go, Vector3 targetScale) {
    var scaleTo = go.AddComponent<iTweenerScaleTo>();
    scaleTo.Subject(go);
    scaleTo.type = iTweener.TweenType.ScaleTo;
    scaleTo.TargetScale(targetScale);
    return scaleTo;
  }

  #endregion

  #region Punch
  /// <summary>
  /// Returns the tweener that will punch a game object position established axis and magnitude.
  /// Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The game object to tween.</param>
  /// <param name="amount">The amount to tween.</param>
  /// <returns>The punch position tween.</returns>
  public static iTweenerPunchPosition PunchPosition(this GameObject go, Vector3 amount) {
    var punchPosition = go.AddComponent<iTweenerPunchPosition>();
    punchPosition.Subject(go);
    punchPosition.type = iTweener.TweenType.PunchPosition;
    punchPosition.Amount(amount);
    return punchPosition;
  }

  /// <summary>
  /// Returns the tweener that will punch a game object rotation established axis and magnitude.
  /// Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The game object to tween.</param>
  /// <param name="amount">The amount to tween.</param>
  /// <returns>The punch rotation tween.</returns>
  public static iTweenerPunchRotation PunchRotation(this GameObject go, Vector3 amount) {
    var punchRotation = go.AddComponent<iTweenerPunchRotation>();
    punchRotation.Subject(go);
    punchRotation.type = iTweener.TweenType.PunchRotation;
    punchRotation.Amount(amount);
    return punchRotation;
  }

  /// <summary>
  /// Returns the tweener that will punch a game object scale established axis and magnitude.
  /// Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The game object to tween.</param>
  /// <param name="amount">The amount to tween.</param>
  /// <returns>The punch scale tween.</returns>
  public static iTweenerPunchScale PunchScale(this GameObject go, Vector3 amount) {
    var punchScale = go.AddComponent<iTweenerPunchScale>();
    punchScale.Subject(go);
    punchScale.type = iTweener.TweenType.PunchScale;
    punchScale.Amount(amount);
    return punchScale;
  }
  #endregion

  #region Shake

  /// <summary>
  /// Returns the tweener that will shake a game object position established axis and magnitude
  /// across it's destination.
  /// Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The game object to tween.</param>
  /// <param name="amount">The amount to tween.</param>
  /// <returns>The shake position tween.</returns>
  public static iTweenerShakePosition ShakePosition(this GameObject go, Vector3 amount) {
    var shakePosition = go.AddComponent<iTweenerShakePosition>();
    shakePosition.Subject(go);
    shakePosition.type = iTweener.TweenType.ShakePosition;
    shakePosition.Amount(amount);
    return shakePosition;
  }

  /// <summary>
  /// Returns the tweener that will shake a game object rotation established axis and magnitude
  /// across it's destination.
  /// Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The game object to tween.</param>
  /// <param name="amount">The amount to tween.</param>
  /// <returns>The shake rotation tween.</returns>
  public static iTweenerShakeRotation ShakeRotation(this GameObject go, Vector3 amount) {
    var shakeRotation = go.AddComponent<iTweenerShakeRotation>();
    shakeRotation.Subject(go);
    shakeRotation.type = iTweener.TweenType.ShakeRotation;
    shakeRotation.Amount(amount);
    return shakeRotation;
  }

  /// <summary>
  /// Returns the tweener that will shake a game object scale established axis and magnitude
  /// across it's destination.
  /// Doesn't start the tweener yet.
  /// </summary>
  /// <param name="go">The game object to tween.</param>
  /// <param name="amount">The amount to tween.</param>
  /// <returns>The shake scale tween.</returns>
  public static iTweenerShakeScale ShakeScale(this GameObject go, Vector3 amount) {
    var shakeScale = go.AddComponent<iTweenerShakeScale>();
    shakeScale.Subject(go);
    shakeScale.type = iTweener.TweenType.ShakeScale;
    shakeScale.Amount(amount);
    return shakeScale;
  }
  #endregion

  #region Utility
  /// <summary>
  /// Stops the tweens attached to the GameObject this extension is
  /// invoked on.
  /// </summary>
  /// <param name="go">The stop to tweener.</param>
  public static void StopTweens(this GameObject go) {
    // iTween.Stop stops every iTween running on go, not only the ones created through these
    // extensions.
    iTween.Stop(go);
  }
  #endregion
}

/// <summary>
/// Groups tweeners so they can be given one duration and started together.
/// </summary>
public class iTweenerList {
  public List<iTweener> tweeners = new List<iTweener>();

  /// <summary>
  /// The array's elements are copied into the list. A null array makes AddRange throw
  /// ArgumentNullException.
  /// </summary>
  public iTweenerList(iTweener[] tweenerArray) {
    tweeners.AddRange(tweenerArray);
  }

  /// <summary>
  /// Starts each tweener in list order. An empty list does nothing.
  /// </summary>
  public void Execute() {
    foreach (var tweener in tweeners) {
      tweener.Execute();
    }
  }

  /// <summary>
  /// Applies one duration to every tweener. It returns void, so unlike the single-tweener setters
  /// it cannot be chained.
  /// </summary>
  public void Time(float time) {
    foreach (var tweener in tweeners) {
      tweener.Time(time);
    }
  }
}
