/*
 * Draws an editor preview of a difficulty curve with gizmos: a grid of difficulty lines, an
 * enemy-count axis with ticks, the curve, a marker at the timeline position and a red threshold
 * line. All drawing happens in OnDrawGizmos, which Unity calls in the editor. Start and Update do
 * nothing. Every x position maps enemy counts onto the span from left.x to right.x, and every y
 * position is a difficulty divided by maxDifficulty, times up.y.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameParams : MonoBehaviour
{
    [Header("Timeline")]
    public int timeline;
    public TextMesh diffText;
    public float difficulty;

    [Header("Difficulty Representation")]
    public float maxDifficulty;
    public float difficultyPerSegment;

    [Header("Threshold")]
    public float hardLevel;

    [Header("Axis size")]
    public Vector3 left;
    public Vector3 right;
    public Vector3 up;

    [Header("Parameters")]
    public int enemies = 500;
    public int enemiesPerSegment = 10;

    public int iteration = 20;

    public float factorOfDifficulty = 0.04f;
    public float factorOfCurve = 0.99f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }


    private void Draw_TimeLine()
    {
        // Maps the timeline onto the axis: left.x 0, right.x 10, timeline 250 and enemies 500 give
        // x = 5. The label moves to the same x.
        float x_position = left.x + (right.x - left.x) * timeline / enemies;

        diffText.transform.position = new Vector3(x_position, diffText.transform.position.y, 0);

        Gizmos.color = Color.black;
        Gizmos.DrawLine(new Vector3(x_position, 0, 0), new Vector3(x_position, up.y, 0));

    }


    private void Draw_Difficulty_Curve()
    {
        // Parameters
        float current_difficulty = difficulty;
        float current_factor = factorOfDifficulty;



        // Integer division: 500 enemies with iteration 20 give 25 segments. Iteration 0 throws.
        int segments = enemies / iteration;

        float offsetPerSegment = (right.x - left.x) / segments;
        for (int i = 0; i < segments; i++)
        {

            Vector3 before = new Vector3(left.x + offsetPerSegment * i, (current_difficulty) / maxDifficulty * up.y, 0);

            // Shows the difficulty at the start of the segment holding the timeline; timeline 250
            // with iteration 20 picks segment 12.
            if (timeline / iteration == i)
            {
                diffText.text = current_difficulty + "";
            }

            // Each step adds a factor that shrinks geometrically. With 0.04 and 0.99, the 25 steps
            // add 0.04 × (1 − 0.99^25) / 0.01 ≈ 0.89 in total.
            current_difficulty += current_factor;
            current_factor *= factorOfCurve;

            Vector3 after = new Vector3(left.x + offsetPerSegment * (i + 1), (current_difficulty) / maxDifficulty * up.y, 0);

            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(before, 0.02f);
            Gizmos.color = Color.red;
            Gizmos.DrawLine(before, after);

        }
    }

    private void Draw_Enemies_Axis()
    {
        // One tick per enemiesPerSegment enemies, so 500 / 10 gives 50 ticks. The loop stops
        // before the right end, so no tick is drawn there.
        int markers = enemies / enemiesPerSegment;
        float offsetPerSegment = (right.x - left.x) / markers;

        for (int i = 0; i < markers; i++)
        {
            Vector3 offset = new Vector3(left.x + offsetPerSegment * i, 0, 0);
            Vector3 height = Vector3.up * 0.2f;

            Gizmos.DrawLine(offset, offset + height);
        }

        Gizmos.DrawLine(left, right);
    }

    private void Draw_Hard()
    {

        // hardLevel is scaled like the curve and drawn across the full axis width.
        Vector3 hard = new Vector3(0, hardLevel / maxDifficulty * up.y, 0);

        Gizmos.color = Color.red;
        Gizmos.DrawLine(right + hard, left + hard);
    }

    private void Draw_Difficulty_Axis()
    {
        Gizmos.DrawLine(right, right + up);

        // Rounded number of grid steps: maxDifficulty 5 with difficultyPerSegment 0.5 gives 10,
        // and the inclusive loop draws 11 lines from 0 up to up.y.
        int markers = Mathf.RoundToInt((maxDifficulty / difficultyPerSegment));
        float offsetPerSegment = (up.y) / (markers);

        Gizmos.color = Color.gray;
        for (int i = 0; i <= markers; i++)
        {
            Vector3 offset = new Vector3(0, offsetPerSegment * i, 0);
            Gizmos.DrawLine(right + offset, left + offset);
        }
    }

    private void Draw_Axis()
    {
        Draw_Enemies_Axis();
        Draw_Difficulty_Axis();
    }

    void OnDrawGizmos()
    {

        Draw_Axis();

        Draw_Difficulty_Curve();
        Draw_TimeLine();

        Draw_Hard();
    }
}
