/*
 * An enemy that flies along its trajectory for immobilizationTime seconds, then stops and tells a
 * child Nox spawner to start shooting. Its own Start sets the level flags from the difficulty
 * score in every mode and picks the spawner type from nl. Level 2 and 3 variants keep turning
 * themselves and the spawner toward the player each frame.
 */
using UnityEngine;
using System.Collections;

public class Enemy3 : Enemy {

    public float immobilizationTime;

    public enum NoxLevel {level1, level2, level3};
    public NoxLevel nl;

    private Nox spawner;

    void Start()
    {
        fireTimer = 0f;

        // WaitForSeconds counts scaled time, so immobilizationTime is measured in game seconds
        // from the first frame.
        StartCoroutine(StopMouvement());

        // nl must match a Nox1, Nox2 or Nox3 component on a child. Otherwise spawner is null and
        // the first use of it throws.
        switch (nl)
        {
            case NoxLevel.level1:
                spawner = GetComponentInChildren<Nox1>();
                break;
            case NoxLevel.level2:
                spawner = GetComponentInChildren<Nox2>();
                break;
            case NoxLevel.level3:
                spawner = GetComponentInChildren<Nox3>();
                break;
        }

        lm = GameObject.FindObjectOfType<LevelManager>();
        int difficultyScore = lm.GetDifficicultyScore();

        // Unlike Enemy.Start, this ignores story mode and never changes levelUpEffects.
        if (difficultyScore >= level1ScoreNeeded)
        {
            level1 = true;
        }
        else
        {
            level1 = false;
        }
        if (difficultyScore >= level2ScoreNeeded)
        {
            level2 = true;
        }
        else
        {
            level2 = false;
        }
        if (difficultyScore >= level3ScoreNeeded)
        {
            level3 = true;
        }
        else
        {
            level3 = false;
        }

        scoreGiven = false;
        bonusGiven = false;
        shielded = false;
    }

    protected override void Move()
    {
        if (Time.deltaTime > 0)
        {
            transform.position += trajectory * speed * 0.01f;
        }
    }

    void Update()
    {
        Move();

        if (nl != NoxLevel.level1)
        {
            if (PlayerController.player != null)
            {
                spawner.transform.LookAt(PlayerController.player.transform);
                spawner.transform.Rotate(0, -90, -90);

                transform.LookAt(PlayerController.player.transform);
                transform.Rotate(0, -90, 90);
            }
        }
    }

    /// <summary>
    /// Level 1 aims only once, at the moment it stops, because Update never rotates it; without a
    /// live player it keeps its heading. Either way the spawner starts shooting.
    /// </summary>
    public IEnumerator StopMouvement()
    {
        yield return new WaitForSeconds(immobilizationTime);
        // With speed at 0, Move adds nothing, so the enemy holds its position from here on.
        speed = 0f;
        if(nl == NoxLevel.level1 && PlayerController.player != null)
        {
            spawner.transform.LookAt(PlayerController.player.transform);
            spawner.transform.Rotate(0, -90, -90);
        }
        spawner.StartShooting();
    }
}
