/*
 * Plays a fixed demo sequence of tweens on its own game object: position, rotation and scale
 * moves, then punches and shakes along each axis. Each step builds a tweener through the
 * GameObject extensions, sets its duration and sometimes an ease type, executes it, then waits 1.1
 * seconds. That wait is longer than each step's 1 or 0.5 second duration, so the steps do not
 * overlap. Each move, rotate and scale pair returns the object to where it began.
 */
using System.Collections;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;

public class TestTweens : MonoBehaviour {
  void Start() {
    // Runs the sequence as a coroutine so the waits between steps spread over frames instead of
    // blocking Start.
    StartCoroutine(DoTweens());
  }

  void Update() {

  }

  IEnumerator DoTweens() {
    // Move to position
    gameObject.MoveTo(Vector3.one).Time(1f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Move to position using eastype
    gameObject.MoveTo(Vector3.zero).EaseType(iTween.EaseType.easeInOutBounce).Time(1f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Rotate to rotation
    gameObject.RotateTo(Vector3.one * 90f).Time(1f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Rotate to rotation using eastype
    gameObject.RotateTo(Vector3.zero).Time(1f).EaseType(iTween.EaseType.easeOutElastic).Execute();
    yield return new WaitForSeconds(1.1f);
    // Rotate by around y
    gameObject.RotateBy(new Vector3(0f, 360f, 0f)).Time(1f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Rotate by around z with easetype
    gameObject.RotateBy(new Vector3(0f, 0f, 360f)).Time(1f).EaseType(iTween.EaseType.easeInOutBounce).Execute();
    yield return new WaitForSeconds(1.1f);
    // Scale to a bigger size
    gameObject.ScaleTo(Vector3.one * 2f).Time(1f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Scale back
    gameObject.ScaleTo(Vector3.one).Time(1f).EaseType(iTween.EaseType.spring).Execute();
    yield return new WaitForSeconds(1.1f);
    // Punch y-position
    gameObject.PunchPosition(new Vector3(0f, 1f, 0f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Punch x-position
    gameObject.PunchPosition(new Vector3(1f, 0f, 0f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Punch z-position
    gameObject.PunchPosition(new Vector3(0f, 0f, 1f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Shake y-position
    gameObject.ShakePosition(new Vector3(0f, 1f, 0f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Shake x-position
    gameObject.ShakePosition(new Vector3(1f, 0f, 0f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Shake z-position
    gameObject.ShakePosition(new Vector3(0f, 0f, 1f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Shake y-rotation
    gameObject.ShakeRotation(new Vector3(0f, 90f, 0f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Shake x-rotation
    gameObject.ShakeRotation(new Vector3(90f, 0f, 0f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Shake z-rotation
    gameObject.ShakeRotation(new Vector3(0f, 0f, 90f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Punch y-rotation
    gameObject.PunchRotation(new Vector3(0f, 90f, 0f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Punch x-rotation
    gameObject.PunchRotation(new Vector3(90f, 0f, 0f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Punch z-rotation
    gameObject.PunchRotation(new Vector3(0f, 0f, 90f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Shake y-scale
    gameObject.ShakeScale(new Vector3(0f, 2f, 0f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Shake x-scale
    gameObject.ShakeScale(new Vector3(2f, 0f, 0f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Shake z-scale
    gameObject.ShakeScale(new Vector3(0f, 0f, 2f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Punch y-scale
    gameObject.PunchScale(new Vector3(0f, 2f, 0f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Punch x-scale
    gameObject.PunchScale(new Vector3(2f, 0f, 0f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
    // Punch z-scale
    gameObject.PunchScale(new Vector3(0f, 0f, 2f)).Time(0.5f).Execute();
    yield return new WaitForSeconds(1.1f);
  }
}
