using UnityEngine;
using System.Collections;

/// <summary>
/// Keeps health for any damageable object, flashes its renderer when hit, reports attacks on
/// citizens, and on death drops loot and cash, may explode, and either destroys the object or, for
/// players, starts a paid respawn timer.
/// </summary>
public class HealthScript_C : MonoBehaviour
{
    //if you set isImmortal to true, damaging it does nothing.  This is useful
    //for the physical game including immortal parts of the maze.
    public bool isImmortal;

    //size of the object's health
    public float maxHealth = 100f;

    //This is the health the mob has at a given moment in time.  It can change while the game runs.
    public float currentHealth;

    /// <summary>
    /// Guards the death sequence so CheckHealth runs it only once, even when several hits land
    /// during the one second death delay; Respawn clears it again.
    /// </summary>
    private bool isDead;
    /// <summary>
    /// Set by Death so that it runs once however many collisions or frames call it; Respawn clears
    /// it again.
    /// </summary>
    private bool hasDied;
    //the visual effect that plays when the object spawns.
    public GameObject mySpawnVFX;

    public AudioClip mySpawnSFX;
    //if your object just needs to blow up when it's told to die, it can be flagged
    //as being explosive
    public bool isExplosive;

    public GameObject myParticles;

    //This object displays when it dies.  It could be an explosion, an implosion,
    //or anything else visual not related to particles.
    public GameObject explosionEffect;

    //the sound that plays when the object has died.
    public AudioClip[] myDeathSFXes;

    //any objects in the array above are added to the world whenever
    //this particular alien dies.
    public GameObject[] prizeDrops;

    //the least number of prizes that the alien will produce.
    public int prizeDropMin;

    //the highest number of prizes that the alien will produce.
    public int prizeDropMax;

    //how much damage the object will do, within the explosion radius.
    public float explosionDamage = 1f;

    //the radius of the explosion, in Unity units.
    private float explosionRadius = 3f;

    //How hard the enemy will be flung from the explosion.
    private float power = 30f;

    //This renderer flashes when health is deducted.
    public Renderer rendererToFlashWhenHit;

    //if this is set to true, the object will delay it's destruction
    //so that it can play an explosion animation.
    public bool hasDelayedDeath = true;

    //if this is set to true, the object will not be able to travel out of the map bounds,
    //it will simply explode or self destruct when it goes outside of set bounds.
    public bool cannotGoOutOfBounds = true;

    //if this is set to true, the object cannot take damage from any source.
    public bool isShielded;

    /// <summary>
    /// When true, any attacker other than a mining station's owner triggers a police response
    /// through the global crime script.
    /// </summary>
    public bool isLawAbidingCitizen;

    /// <summary>
    /// Players respawn here, so it must be captured in Start before the object moves.
    /// </summary>
    private Vector3 startingPosition;
    private Transform myTransform;
    private Color myDefaultColor;

    //This is the husk of the enemy, if any.  Huskes are objects (like the remains of a spaceship) that
    //you can salvage for parts, or they might spawn enemies.
    public GameObject myHusk;

    //How many seconds are required before the player (or enemy?) is respawned
    private float respawnDelay = 5f;
    /// <summary>
    /// Level time at which the player respawns for free; zero means no respawn is pending.
    /// </summary>
    private float respawnTime;

    /// <summary>
    /// With the default 5 second delay this is cash / 50, rounded, so a wallet of 1000 pays 20 per
    /// remaining second.
    /// </summary>
    private float respawnCostPerSecond;
    private float respawnPrice;
    private int myPlayerNumber = 0;

    private GlobalCrimeScript_C theGCS_C;
    private PlayerWalletScript_C myWallet;
    private MovementScript_C myMovementScript;

    //Gets the default color, the wallet, the movement script, the player number and the global crime script
    void Awake()
    {
        //Sets the current color, but only if there is a renderer.  Note that some
        //game objects don't have renderers, and that is why we don't need to do this
        //anymore.  Previously, it would throw an error and stop execution.
        if (renderer != null && rendererToFlashWhenHit == null)
        {
            // Both branches need this cached colour, because every flash multiplies it by 2 and
            // then restores it.
            myDefaultColor = renderer.material.color;
            rendererToFlashWhenHit = renderer;
        }
        //if there's no renderer attached to the main object (no texture mesh), then
        //the node that has the renderer must be assigned to the rendererToFlashWhenHit
        //variable in the inspector.
        else if (rendererToFlashWhenHit != null)
        {
            myDefaultColor = rendererToFlashWhenHit.material.color;
        }

        myWallet = GetComponent<PlayerWalletScript_C>();
        myMovementScript = GetComponent<MovementScript_C>();

        if (myMovementScript != null)
        {
            // Only numbers 1 to 4 match a controller in CheckForRespawnInput; any other number
            // means the player cannot pay to respawn early.
            myPlayerNumber = myMovementScript.playerNumber;
        }

        FindGlobalCrimeScript();
    }

    void Start()
    {
        //The following statements should never be commented out!
        currentHealth = maxHealth;
        startingPosition = gameObject.transform.position;
        myTransform = gameObject.transform;
        PlaySpawnVFX();
        StartCoroutine("PlaySpawnSFX");
    }

    //Find the global crimescript, which is stored in a very special object, the DesignSettings.
    private void FindGlobalCrimeScript()
    {
        // This throws before the null check runs if no object is named DesignSettings, so that
        // object must exist in every scene that uses this script.
        theGCS_C = GameObject.Find("DesignSettings").GetComponent<GlobalCrimeScript_C>();

        if (theGCS_C == null)
        {
            Debug.Log("BIG ERROR!  Can't find GlobalCrimeScript_C!\nDid you rename the DesignSettings g.o.?");
        }
    }

    private void ReportCrime(GameObject attacker)
    {
        //a mining station's owner may attack it without committing a crime
        if (gameObject.tag == "MiningStation" && attacker == gameObject.transform.root.GetComponentInChildren<StoreScript_C>().myOwner)
        {
            return;
        }

        //if the attacker is not a cop, then it's a crime, but only if it's a citizen
        if (attacker != null && isLawAbidingCitizen)
        {
            // Enemies attacking a citizen get the nearest idle cop; every other attacker raises a
            // 911 call.
            if (attacker.tag == "Enemy")
            {
                theGCS_C.SendClosestIdleCop(attacker);
            }
            else
            {
                Debug.Log("Calling 911!");
                theGCS_C.Call911(attacker, 1);
            }
        }
    }

    //Any game object can be damaged by passing a positive number into this method.
    //So, if you want a node to take 50 points of damage from an asteroid, you'd do
    //something like this:  node.TakeDamage(50, asteroid)
    public void TakeDamage(float damage, GameObject attacker)
    {
        // The crime is reported even when the object is immortal or shielded, so a hit on a
        // protected citizen still calls the police.
        ReportCrime(attacker);

        //the damage amount is subtracted from the current health.
        if (!isImmortal && !isShielded)
        {
            currentHealth -= damage;

            // The health check runs as a coroutine because a death waits one second for its flash
            // before Death is called.
            StartCoroutine(CheckHealth(attacker));
        }
        else
        {
            return;
        }
    }

    private void AddSpin()
    {
        if (rigidbody != null)
        {
            // The yaw and roll torques are chosen on their own, giving four spin combinations; the
            // negative directions are stronger (9000 against 4000).
            if (Random.value > 0.5)
            {
                rigidbody.AddRelativeTorque(Vector3.up * 4000f);
            }
            else
            {
                rigidbody.AddRelativeTorque(Vector3.up * -9000f);
            }

            if (Random.value > 0.5)
            {
                rigidbody.AddRelativeTorque(Vector3.forward * -4000f);
            }
            else
            {
                rigidbody.AddRelativeTorque(Vector3.forward * 9000f);
            }
        }
    }

    private void DisableMovementScript()
    {
        if (myMovementScript != null)
        {
            myMovementScript.CameraShake(.4f);
            myMovementScript.enabled = false;
        }
    }

    private void DisableAIScripts()
    {
        if (gameObject.GetComponent<NPCMovementScript_C>() != null)
        {
            gameObject.GetComponent<NPCMovementScript_C>().enabled = false;
        }

        if (gameObject.GetComponent<PirateBehaviourScript_C>() != null)
        {
            gameObject.GetComponent<PirateBehaviourScript_C>().enabled = false;
        }

        if (gameObject.GetComponent<PoliceScript_C>() != null)
        {
            gameObject.GetComponent<PoliceScript_C>().enabled = false;
        }

        if (gameObject.GetComponent<FollowerScript_C>() != null)
        {
            gameObject.GetComponent<FollowerScript_C>().enabled = false;
        }
    }

    //This ensures that an object with 0 or less than 0 health will die.  It's called from the
    //TakeDamage method.
    private IEnumerator CheckHealth(GameObject attacker)
    {
        // Health can go below zero during the delay before Death, so isDead, not health, stops the
        // death sequence from running twice.
        if (currentHealth <= 0 && !isDead)
        {
            isDead = true;

            DisableMovementScript();

            AddSpin();

            DisableAIScripts();

            // Explosive objects flash five times and others twice; either way Death comes one
            // second later. With hasDelayedDeath off, Death runs in the same frame.
            if (!isExplosive && hasDelayedDeath)
            {
                StartCoroutine(DeathFlash());
                yield return new WaitForSeconds(1f);
            }
            else if (hasDelayedDeath)
            {
                StartCoroutine(ExplosiveDeathFlash());
                yield return new WaitForSeconds(1f);
            }

            //call 911 if the collision has notified us of a new death
            ReportCrime(attacker);

            Death();
        }
        else
        {
            StartCoroutine(DamageFlash());
        }
    }

    //This adds the ability to instantly destroy with a collision
    //So, if you want an asteroid or comet to blow up when it gets too hot,
    //consider how the star works in the computations below.
    void OnCollisionEnter(Collision collision)
    {
        //The following stuff only happens if you're a comet!
        if (gameObject.tag == "Comet")
        {
            if (collision.gameObject.tag == "Star" || collision.gameObject.tag == "Comet" || collision.gameObject.tag == "Planet")
            {
                Death();
            }
        }

        // Any object that is not immortal dies on touching a star or comet.
        if (collision.gameObject.tag == "Star" || collision.gameObject.tag == "Comet")
        {
            if (!isImmortal)
            {
                Death();
            }
        }

        //if this is an explosive alien, then speed up its death.
        if (isExplosive)
        {
            // Every collision costs an explosive object 99 health, so with the default 100 maximum
            // the second bump kills it.
            TakeDamage(99, null);
        }

        if (collision.gameObject.tag != "Projectile")
        {
            // Any impact faster than 70 units per second kills what is neither immortal nor
            // shielded; projectiles are left out here.
            if (collision.relativeVelocity.magnitude > 70 && !isImmortal && !isShielded)
            {
                print("Death by collision!");
                Death();
            }
        }
    }

    //flash when attacked, if the object has a renderer and shader attached (material)
    private IEnumerator DamageFlash()
    {
        if (rendererToFlashWhenHit != null)
        {
            // Doubling the colour brightens the flash; the cached default is then written back.
            rendererToFlashWhenHit.material.color = myDefaultColor * 2;
            yield return new WaitForSeconds(.1f);
            rendererToFlashWhenHit.material.color = myDefaultColor;
        }
    }

    //flash twice when dying, if the object has a renderer and shader attached (material)
    private IEnumerator DeathFlash()
    {
        if (rendererToFlashWhenHit != null)
        {
            rendererToFlashWhenHit.material.color = myDefaultColor * 2;
            yield return new WaitForSeconds(.1f);
            rendererToFlashWhenHit.material.color = myDefaultColor;

            yield return new WaitForSeconds(.1f);
            rendererToFlashWhenHit.material.color = myDefaultColor * 2;
            yield return new WaitForSeconds(.1f);
            rendererToFlashWhenHit.material.color = myDefaultColor;
        }
    }

    private IEnumerator ExplosiveDeathFlash()
    {
        if (rendererToFlashWhenHit != null)
        {
            rendererToFlashWhenHit.material.color = myDefaultColor * 2;
            yield return new WaitForSeconds(.1f);
            rendererToFlashWhenHit.material.color = myDefaultColor;

            yield return new WaitForSeconds(.1f);
            rendererToFlashWhenHit.material.color = myDefaultColor * 2;
            yield return new WaitForSeconds(.1f);
            rendererToFlashWhenHit.material.color = myDefaultColor;

            yield return new WaitForSeconds(.1f);
            rendererToFlashWhenHit.material.color = myDefaultColor * 2;
            yield return new WaitForSeconds(.1f);
            rendererToFlashWhenHit.material.color = myDefaultColor;

            yield return new WaitForSeconds(.1f);
            rendererToFlashWhenHit.material.color = myDefaultColor * 2;
            yield return new WaitForSeconds(.1f);
            rendererToFlashWhenHit.material.color = myDefaultColor;

            yield return new WaitForSeconds(.1f);
            rendererToFlashWhenHit.material.color = myDefaultColor * 2;
            yield return new WaitForSeconds(.1f);
            rendererToFlashWhenHit.material.color = myDefaultColor;
            yield return new WaitForSeconds(.1f);
        }
    }

    //This method flings and damages everything with a health script within the explosion radius.
    private void Explode()
    {
        // The sphere also returns this object's own colliders, which are flung but not damaged
        // because of the self check below.
        Collider[] enemiesToDamage = Physics.OverlapSphere(transform.position, explosionRadius);

        for (int i = 0; i < enemiesToDamage.Length; i++)
        {
            if (enemiesToDamage.Length == 0)
            {
                continue;
            }

            //fling the enemy if they have a rigidbody
            if (enemiesToDamage[i].rigidbody)
            {
                // This uses myTransform, which is set in Start, so Explode relies on Start having
                // run.
                enemiesToDamage[i].rigidbody.AddExplosionForce(power, myTransform.position, explosionRadius, 3);
            }

            HealthScript_C enemyScript = enemiesToDamage[i].gameObject.GetComponent<HealthScript_C>();

            //if the enemy has a health script attached (or any other targeted item
            //has one) apply damage!
            if (enemyScript != null)
            {
                if (enemiesToDamage[i].gameObject != this.gameObject)
                {
                    enemyScript.TakeDamage(explosionDamage, null);
                }
            }
          }
    }

		private void DropPrize()
		{
			//drop a random number of prizes
			int numberOfPrizesToDrop = Random.Range(prizeDropMin,prizeDropMax + 1);
			
			//add however many prizes the designer says need to be dropped
			for (int i = 0; i < numberOfPrizesToDrop; i++)
			{
				int prizeToDelare = Random.Range(0, prizeDrops.Length);
			
				Instantiate(prizeDrops[prizeToDelare], transform.position, transform.rotation);
			}
		}

    //This method initiates the spawn sound, which can be any length, as it shouldn't lock
    //the execution.  It will simply play and not interfere with the game itself.
    public IEnumerator PlaySpawnSFX()
    {
        if (mySpawnSFX != null)
        {
            // Waiting a frame lets the sound be played after myTransform has been assigned.
            yield return new WaitForEndOfFrame();
            MultiAudioSource.PlayClipAtPoint(mySpawnSFX, myTransform.position);
        }
        else if(mySpawnVFX != null)
        {
            print("ERROR!\n" + this + " has a spawn VFX, but no spawn SFX.");
        }
    }

    //This method initiates the spawn VFX, such as a warp or teleport effect.
    public void PlaySpawnVFX()
    {
        if (mySpawnVFX != null)
        {
            Instantiate(mySpawnVFX, myTransform.position, myTransform.rotation);
        }
    }

    //This method plays a randomly selected SFX from a list assigned in the inspector.  If you need an object to explode
    //with more than one sound effect, you can add them all to the same array and this algorithm will pick one.
    public void PlayDeathSFX()
    {
        if (myDeathSFXes.Length > 0)
        {
            MultiAudioSource.PlayClipAtPoint(myDeathSFXes[Random.Range(0, myDeathSFXes.Length)], myTransform.position);
        }
        else
        {
            print("AUDIO ERROR!\nPlease set sound in " + this);
        }
    }

    private void PlayDeathVFX()
    {
        if (explosionEffect != null)
        {
            Instantiate(explosionEffect, myTransform.position, myTransform.rotation);
        }
    }

    private void AdjustCopCount()
    {
        // Only called for objects tagged Police; those need a PoliceScript_C or this throws.
        GameObject homeStation = gameObject.GetComponent<PoliceScript_C>().myHomeStation;

        if (homeStation != null)
        {
            homeStation.GetComponent<PoliceStationScript_C>().CopHasDied();
        }
        else
        {
            print("Cop died, but he has no home station so who cares.");
        }
    }

    //If the object has a wallet, a tenth of its cash is dropped where it died.
    private void DropDeathCash()
    {
        EconomyScript_C theEconomy = GameObject.Find("DesignSettings").GetComponent<EconomyScript_C>();

        if (myWallet != null)
        {
            // Ten percent, rounded: 250 cash drops 25. Wallets under 5 round to 0 and drop
            // nothing.
            int cashToDrop = Mathf.RoundToInt(myWallet.myCash * 0.1f);

            if (cashToDrop >= 1)
            {
                theEconomy.DropCash(cashToDrop, transform.position);
                myWallet.myCash -= cashToDrop;
            }
        }
    }

    //This method destroys the object and also destroys its visual death effect...
    public void Death()
    {
        if (hasDied)
        {
            return;
        }
        hasDied = true;
        DropDeathCash();

        if (gameObject.tag == "Police")
        {
            AdjustCopCount();
        }

        //Only destroy particles if the game object has any
        if (myParticles != null)
        {
            //if it's a particle system, stop the emission, and then destroy it in 10 seconds...
            if (myParticles.GetComponent<ParticleSystem>() != null)
            {
                myParticles.particleSystem.Stop();

                // A player's particles stay attached and are kept for respawning; on other objects
                // the particles are detached so they can finish while the object is destroyed.
                if (gameObject.tag != "Player")
                {

                    myParticles.transform.parent = null;
                    Destroy(myParticles, 10);
                }
            }
            else
            {
                print("myParticles system in " + gameObject.name + " is not properly assigned!");
            }
        }

        if (prizeDrops.Length > 0)
        {
            DropPrize();
        }

        //if we have a death effect set up, then play it along with the death sound
        if (explosionEffect != null)
        {
            PlayDeathVFX();
            PlayDeathSFX();
        }

        //if we're an asteroid, tell all our shards to go free.
        if (gameObject.tag == "Asteroid")
        {
            ShardScript_C[] shards = GetComponentsInChildren<ShardScript_C>();
            if (shards.Length > 0)
            {
                for (int i=0;i<shards.Length;i++)
                {
                    shards[i].Freedom();
                }
            }
        }
        else if (gameObject.tag == "Player")
        {
            // Players return early, skipping explosion, husk and Destroy, so the same object can
            // be reused by Respawn.
            myMovementScript.CameraShake(.85f);
            ResetRapSheet();
            gameObject.GetComponent<InventoryScript_C>().DropAllInventory();
            //tell the player that they're dead and need to respawn...
            ToggleRenderersAndCollisionsAndMovement(false);
            SetRespawn();
            return;
        }
        else if (gameObject.tag == "Comet")
        {
            gameObject.GetComponentInChildren<CometLootScript_C>().DeathDrop();
        }

        if (isExplosive)
        {
            Explode();
        }

        if (myHusk != null)
        {
            SpawnHusk();
        }
        //Destroy ourselves!
            Destroy(gameObject);
    }

    private void ToggleRenderersAndCollisionsAndMovement(bool trueOrFalse)
    {
        Renderer[] myRenderers = GetComponentsInChildren<Renderer>();

        foreach (Renderer r in myRenderers)
        {
            r.enabled = trueOrFalse;
        }

        // Players need a BoxCollider on the root and a movement script, or this throws.
        gameObject.GetComponent<BoxCollider>().enabled = trueOrFalse;
        myMovementScript.enabled = trueOrFalse;
    }

    private void ResetRapSheet()
    {
        RapSheetScript_C myRapSheet = gameObject.GetComponent<RapSheetScript_C>();

        if (myRapSheet != null)
        {
            myRapSheet.ClearRapSheet();
        }
        else
        {
            print("Error, this player doesn't have a rap sheet!");
        }
    }

    private void SetRespawn()
    {
        // Cash makes the wait longer: 3 + cash^1.35 / 1000, capped at respawnDelay. At 0 cash it
        // is 3 seconds; about 170 cash already reaches the 5 second cap.
        float baseWait = 3 + (Mathf.Pow(myWallet.myCash, 1.35f) / 1000);

        if (baseWait > respawnDelay)
        {
            baseWait = respawnDelay;
        }

        print("Respawn delay: " + baseWait);
        respawnTime = Time.timeSinceLevelLoad + baseWait;
    }

    public void Respawn()
    {
        isDead = false;
        hasDied = false;

        // Respawn needs a rigidbody and a wallet; a player without them throws here.
        rigidbody.velocity=Vector3.zero;  //this deletes all movement forces applied off-plane (used when player flies into the air)

        myWallet.ClearContextText();
        
        //Reset any inventory items that had been dropped.
        ToggleRenderersAndCollisionsAndMovement(true);
        gameObject.GetComponent<InventoryScript_C>().EmptyInventory();

        //move the player back to where it started
        myTransform.position = startingPosition;

        currentHealth = maxHealth;
        ToggleRenderersAndCollisionsAndMovement(true);
        respawnTime = 0;
        StartCoroutine("PlaySpawnSFX");
        PlaySpawnVFX();
    }

    //if the object has a husk, or the remaining scrap when it's destroyed, this method
    //will spawn the husk at the recent time of death and in the orientation the object
    //had at the time before death.
    private void SpawnHusk()
    {
        Instantiate(myHusk, transform.position, transform.rotation);
    }

    private void CalculateRespawnPrice()
    {
        // Integer cash is divided by 50 and rounded, so wallets under 25 pay nothing and respawn
        // at once.
        respawnCostPerSecond = Mathf.RoundToInt((myWallet.myCash / (respawnDelay*10)));

        // Both results are rounded to whole numbers: 1.4 seconds left at 20 per second costs 20,
        // and under half a second left is free.
        int timeLeft = Mathf.RoundToInt(respawnTime - Time.timeSinceLevelLoad);

        respawnPrice = Mathf.RoundToInt(timeLeft * respawnCostPerSecond);

        if (respawnPrice <= 0)
        {
            print("Respawning immediately!  Cost was: " + respawnPrice);

            Respawn();
            return;
        }

        gameObject.GetComponent<InventoryScript_C>().ClearInventoryText();

        string secondsToDisplay;

        // Above one second the countdown shows whole seconds; below it shows one decimal.
        if (respawnTime - Time.timeSinceLevelLoad> 1)
        {
            secondsToDisplay = Mathf.RoundToInt(respawnTime - Time.timeSinceLevelLoad).ToString();
        }
        else
        {
            secondsToDisplay = (respawnTime - Time.timeSinceLevelLoad).ToString("f1");
        }
        
        myWallet.SetContextText("Dead.\nRespawn in " + secondsToDisplay + " ...", false);
        myWallet.SetContextSmallText("Pay $" + respawnPrice + " to respawn now.");
    }

    private void CheckForRespawnInput()
    {
        // This is called every frame while the button is held, but Respawn resets respawnTime to
        // 0, so the price is taken only once.
        if (myPlayerNumber == 1 && OuyaInput.GetButton(OuyaButton.O, OuyaPlayer.P01))
        {
            print("thank you for your business");
            
            myWallet.AddCash(respawnPrice * -1);
            Respawn();
        }
        else if (myPlayerNumber == 2 && OuyaInput.GetButton(OuyaButton.O, OuyaPlayer.P02))
        {
            print("thank you for your business");

            myWallet.AddCash(respawnPrice * -1);
            Respawn();
        }
        else if (myPlayerNumber == 3 && OuyaInput.GetButton(OuyaButton.O, OuyaPlayer.P03))
        {
            print("thank you for your business");

            myWallet.AddCash(respawnPrice * -1);
            Respawn();
        }
        else if (myPlayerNumber == 4 && OuyaInput.GetButton(OuyaButton.O, OuyaPlayer.P04))
        {
            print("thank you for your business");

            myWallet.AddCash(respawnPrice * -1);
            Respawn();
        }
    }

    void Update()
        //while a respawn timer runs, the player can pay to come back early
    {
        // Only objects with a wallet run the paid respawn countdown.
        if ((Time.timeSinceLevelLoad < respawnTime)&&(myWallet != null))
        {
            CalculateRespawnPrice();
            CheckForRespawnInput();
            //give the player some indication of how long until they become active again
            
            //this will be extremely expensive during the first seconds of its activation,
            //only gets cheaper the longer the player has waited.
        }
        else if (respawnTime > 1 && Time.timeSinceLevelLoad > respawnTime && currentHealth < 1)
        {
            Respawn();
        }

        if (cannotGoOutOfBounds)
        {
            // The allowed area is the map size plus a margin: 32 units on x and 30 on y, on either
            // side of the origin.
            if (myTransform.position.x > BaseDesignScript_C.mapSizeX + 32 || myTransform.position.x < BaseDesignScript_C.mapSizeX * -1-32)
            {
                Death();
            }
            else if (myTransform.position.y > BaseDesignScript_C.mapSizeY + 30 || myTransform.position.y < BaseDesignScript_C.mapSizeY * -1 - 30)
            {
                Death();
            }
        }
    }
}
