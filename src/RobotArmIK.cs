/*
 * Poses a two-segment robot arm toward target every frame. It resets the joints, lowers a vertical
 * slider when the target lies far below, points the root at the target and bends two joints by
 * angles from the law of cosines. A null target leaves the arm as it is.
 */
using UnityEngine;

public class RobotArmIK : MonoBehaviour
{
    [SerializeField] Transform joint0;
    [SerializeField] Transform joint1;
    [SerializeField] Transform joint2;
    [SerializeField] Transform root;
    [SerializeField] Transform verticalSlider;
    float verticalSlideThreshold = 1f;
    public Transform target;

    void Update()
    {
        if(target == null)
        {
            return;
        }

        //reset all joints
        root.localRotation = Quaternion.identity;
        joint0.localRotation = Quaternion.identity;
        joint1.localRotation = Quaternion.identity;
        joint2.localRotation = Quaternion.identity;
        verticalSlider.localPosition = Vector3.zero;

        float a = Vector3.Distance(joint0.position, joint1.position);
        float b = Vector3.Distance(joint1.position, joint2.position);
        float theoreticalMaxReach = a + b;
        float rawTotalDist = Vector3.Distance(root.position, target.position);

        float deltaVerticalPosition = verticalSlider.position.y - target.position.y;

        // With verticalSlideThreshold at 1 the threshold equals full reach; e.g. segments of 1 and
        // 1 give 2, and a slider 5 units above the target is lowered by 3.
        float threshold = theoreticalMaxReach * verticalSlideThreshold;

        if(deltaVerticalPosition > threshold)
        {
            verticalSlider.localPosition = verticalSlider.localPosition.ySet(-(deltaVerticalPosition - threshold));
        }

        // Clamping the target distance to full reach keeps the acos arguments within [-1, 1].
        float c = Mathf.Min(rawTotalDist, threshold);

        float clampedTotalDist = c + a + b;

        // Dividing all three sides by their sum leaves the angles unchanged.
        c /= clampedTotalDist;
        a /= clampedTotalDist;
        b /= clampedTotalDist;

        // Performing the IK calculations
        float angleA = Mathf.Acos((Square(a) + Square(c) - Square(b)) / (2 * a * c)) * Mathf.Rad2Deg;
        float angleB = Mathf.Acos((Square(a) + Square(b) - Square(c)) / (2 * a * b)) * Mathf.Rad2Deg;

        // Applying the rotations to the joints
        root.rotation = Quaternion.FromToRotation(Vector3.down, target.position - root.position);

        joint0.Rotate(joint0.right, angleA, Space.World);
        joint1.Rotate(joint1.right, angleB + 180f, Space.World);
        joint2.rotation = Quaternion.Euler(Vector3.down);
    }

    private float Square(float value)
    {
        return value * value;
    }

    /// <summary>
    /// Returns the largest term, 0 for a null array and negative infinity for an empty one.
    /// </summary>
    private float GetLargestFloat(params float[] terms)
    {
        if (terms == null)
        {
            return 0;
        }

        float maxTerm = float.NegativeInfinity;

        foreach (var term in terms)
        {
            if(term > maxTerm)
            {
                maxTerm = term;
            }
        }

        return maxTerm;
    }
}
