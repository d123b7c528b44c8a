/*
 * Spawns waves of enemy prefabs at a fixed x and a random y, on an interval that shrinks over
 * time. Four time thresholds widen the mix of enemy types, ending in a ten-enemy final wave. Each
 * frame, UpdateTime first advances the clock and recomputes the interval, then EnemySpawn fires a
 * wave once the countdown reaches zero. The Inspector value of timeUntilNextSpawn only seeds the
 * first countdown and is overwritten every frame after that.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EnemyManager : MonoBehaviour
{
    [Header("Lime Guys")]
    [SerializeField] private GameObject acidite1;
    [SerializeField] private GameObject acidite2;
    [SerializeField] private GameObject acidite3;
    [SerializeField] private GameObject commangle;

    [Header("Numbers")]
    [SerializeField] private int xPosition;//the position they spawn
    [SerializeField] private int yPosition;
    private int wave;
    
    private float time;
    [SerializeField] private int difficultyScale;

    [SerializeField] private float timeUntilNextSpawn;

    private float spawnTimer; //uses a float timer to determine the spawning. Starts at the initial base value, changes with time

    [SerializeField]  private float timerScaling;

    /// <summary>
    /// These thresholds are in seconds and are compared to time with &lt;= in order. A threshold
    /// lower than an earlier one therefore never selects its wave.
    /// </summary>
    [SerializeField] private int timeUntilAcidite2;
    [SerializeField] private int timeUntilAcidite3;
    [SerializeField] private int timeUntilCommangle;
    [SerializeField] private int timeUntilFinalWaves;


    // Start is called before the first frame update
    void Start()
    {

        spawnTimer = timeUntilNextSpawn;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateTime();

        EnemySpawn();
    }


    private void UpdateTime() //handles timing and difficulty
    {
        time += Time.deltaTime;

        spawnTimer -= Time.deltaTime;


        // The interval is 1400 / (time + 140) seconds. Examples: 10 s at the start, 5 s at 140 s,
        // and about 3.18 s at 300 s.
        timeUntilNextSpawn = (1.0f / (time + 140.0f)) * 1400.0f;

        // From 300 s on the interval is divided by ten, so it drops from about 3.18 s to about
        // 0.318 s.
        if (time >= 300.0f)
        {
            timeUntilNextSpawn /= 10.0f;
        }
    }

    private void EnemySpawn()
    {


        if (spawnTimer <= 0)
        {

            // Adding the new interval keeps leftover time. If the countdown is still at or below
            // zero, another wave spawns on the next frame until it catches up.
            spawnTimer += timeUntilNextSpawn;

            // Waves grow with time: one acidite1, then acidite1 and acidite2, then all three
            // acidites, then all three plus a commangle.
            if (time <= timeUntilAcidite2)
            {
                Instantiate(acidite1, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
            }
            else if (time <= timeUntilAcidite3)
            {
                Instantiate(acidite1, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(acidite2, new Vector2(xPosition, RandomYValue()), Quaternion.identity);

            }
            else if (time <= timeUntilCommangle)
            {
                Instantiate(acidite1, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(acidite2, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(acidite3, new Vector2(xPosition, RandomYValue()), Quaternion.identity);

            }
            else if (time <= timeUntilFinalWaves)
            {
                Instantiate(acidite1, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(acidite2, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(acidite3, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(commangle, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
            }
            else
            {
                // The final wave spawns ten enemies: one acidite1, three acidite2, four acidite3
                // and two commangle.
                Instantiate(acidite1, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(acidite2, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(acidite2, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(acidite2, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(acidite3, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(acidite3, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(acidite3, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(acidite3, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(commangle, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
                Instantiate(commangle, new Vector2(xPosition, RandomYValue()), Quaternion.identity);
            }
        }

    }

    public float RandomYValue() //lets enemies spawn in diferent locations
    {
        // Random.Range with int arguments excludes the upper bound, giving 0 to 6. y is therefore
        // one of 1.5, 2.5, up to 7.5.
        return Random.Range(0, 7) + 1.5f;
    }

}
