/*
 * Runs one virtual pet as a Unity component. It registers itself with the scene's GlobalClass in
 * Awake, applies the time spent away through PetUpdate in Start, and builds its growth-stage
 * sprite objects. Each Update then decides the sleep, eating and care states, drains the needs
 * over real time, and refreshes the visible form, mood icon, dirt overlays and colour tint. Needs
 * are kept as many 0–1.2 sub-values that PetMath folds into health, hunger, happiness and beauty,
 * and the player actions (PetFeed, PetGame, PetCare, GarbageClear, TapOnPet) push those sub-values
 * back up. Growth stage lives in petAge, and the stat simulation runs only for ages 2 to 4.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

public class PetClass : MonoBehaviour
{
    public string petName;
    /// <summary>
    /// CreateSprites matches this against the integer value of each PetSpriteCollection.type to
    /// pick prefabs, and CreateNewPet uses it to choose the extra name list.
    /// </summary>
    public int petType = 0;
    /// <summary>
    /// Growth stage as mapped in PetCheck: 0 shows no pet, 1 egg, 2 small, 3 medium, 4 big. Ages 0
    /// and 1 skip need decay, sleep, and the eating and care flags.
    /// </summary>
    public int petAge = 0;
    /// <summary>
    /// PetWeightCheck clamps this every frame: exactly 1 for an egg, and caps of 40, 80 and 100 for
    /// ages 2 to 4. Losses go through SetPetWeight, which keeps a per-age floor. PetFeed also
    /// scales its overfeeding penalties by weight / 20.
    /// </summary>
    public float weight = 0.0f;
    public bool dead = false;
    /// <summary>
    /// When set, PetUpdate fixes the mood at happy80 instead of deriving it from the stats.
    /// </summary>
    public bool no_emotion;
    /// <summary>
    /// When set, Update never enters the sleep window, so the pet stays awake at any hour.
    /// </summary>
    public bool no_sleep;
    /// <summary>
    /// Seconds of simulated life, advanced by PetUpdate, including the away time passed in from
    /// Start. PetAgeCheck turns this value into days for growth.
    /// </summary>
    public float petLifeTime = 0.0f;
    /// <summary>
    /// Advanced only in Update, so unlike petLifeTime it leaves out the away time applied at
    /// start-up.
    /// </summary>
    public float _petLifeTime = 0.0f;
    /// <summary>
    /// Counts up to 4 seconds, then clears the wake-up tap count. Wake-up taps therefore have to
    /// land within the same fixed 4-second window.
    /// </summary>
    private float _reset_timer = 0.0f;

    /// <summary>
    /// Filled from PetMath. Feeding a listed item adds beauty and shows an approving bubble, and
    /// hunger bubbles only suggest foods found in this list.
    /// </summary>
    public List<ItemSubType> bestfood = new List<ItemSubType>();
    /// <summary>
    /// Feeding a listed item costs extra petHealt_ache and plays the disgusted sound.
    /// </summary>
    public List<ItemSubType> badfood = new List<ItemSubType>();
    /// <summary>
    /// Age difficulty factors, reset in Start to 1. They become 0.8/0.8/1 at age 3 and 0.6/0.6/0.8
    /// at age 4. Start multiplies them into feed, game, wash and wash_beaty once.
    /// </summary>
    public float age_hard_feed = 1.0f;
    public float age_hard_game = 1.0f;
    public float age_hard_care = 1.0f;

    /// <summary>
    /// Amount one food item adds to its need. Milk, cheese and sashimi add fractions or multiples
    /// of it.
    /// </summary>
    public float feed = 0.4f;
    /// <summary>
    /// Added to petHappy_sweet by dessert, by sashimi, and by milk in the evening.
    /// </summary>
    public float feed_happy = 0.2f;
    /// <summary>
    /// Beauty bonus for a favourite food.
    /// </summary>
    public float feed_beaty = 0.05f;
    /// <summary>
    /// Amount a dessert adds to petBeaty_food.
    /// </summary>
    public float feed_unbeaty = 0.01f;
    /// <summary>
    /// Base weight change per meal, scaled per food type in PetFeed: for example 0.8× for vegies
    /// and fruit and 0.1× for water.
    /// </summary>
    public float d_weight = 0.05f;

    /// <summary>
    /// Happiness added per game. game_food and game_water below are what an active game takes from
    /// the food and water needs.
    /// </summary>
    public float game = 0.4f;
    public float game_food = 0.025f;
    public float game_water = 0.05f;
    /// <summary>
    /// Taken from both game happiness values when taps wake a sleeping pet.
    /// </summary>
    public float wakeup_unhappy = 0.3f;

    /// <summary>
    /// clean is added by the cleaning care action and clean_tap by each garbage tap. wash and
    /// wash_beaty feed the wash, hairdress and grand_beaty actions.
    /// </summary>
    public float clean = 0.4f;
    public float clean_tap = 0.1f;
    public float wash = 0.35f;
    public float wash_beaty = 0.35f;
    /// <summary>
    /// Added to petHealt_ache by a therapy action.
    /// </summary>
    public float therapy_ache = 0.14f;

    /// <summary>
    /// Aggregates recomputed by PetMath in PetUpdate and then clamped: health to 0.2–1, the other
    /// three to 0.1–1.
    /// </summary>
    public float petHealt = 1.0f;
    public float petHunger = 1.0f;
    public float petHappy = 1.0f;
    public float petBeaty = 1.0f;

    /// <summary>
    /// Lifetime totals of every amount added by player actions. They only grow, and CreateNewPet
    /// zeroes them.
    /// </summary>
    public float totalHunger_water;
    public float totalHunger_meat;
    public float totalHunger_fish;
    public float totalHunger_vegan;
    public float totalHunger_fruit;
    public float totalHunger_sweet;

    public float totalHappy_activegame;
    public float totalHappy_braingame;
    public float totalHappy_sweet;

    public float totalClean_wash;
    public float totalClean_popo;

    public float totalBeaty_wash;
    public float totalBeaty_food;

    /// <summary>
    /// Need sub-values. PetUpdate clamps them to 0–1.2 after decay. Player actions can push them
    /// past either bound until the next PetUpdate clamps them again.
    /// </summary>
    public float petHealt_ache = 1.0f;
    public float petHunger_water = 1.0f;
    public float petHunger_meat = 1.0f;
    public float petHunger_fish = 1.0f;
    public float petHunger_vegan = 1.0f;
    public float petHunger_fruit = 1.0f;
    public float petHunger_sweet = 1.0f;

    public float petHappy_activegame = 1.0f;
    public float petHappy_braingame = 1.0f;
    public float petHappy_sweet = 1.0f;

    public float petClean_wash = 1.0f;
    public float petClean_popo = 1.0f;

    public float petBeaty_wash = 1.0f;
    public float petBeaty_food = 1.0f;

    /// <summary>
    /// Seconds per hour. Each d_ value below is the number of hours a need takes to drop by 1.0,
    /// because PetUpdate subtracts dt / d / m.
    /// </summary>
    public float m = 60 * 60;
    public float d_petHealt_ache = 24 * 4;
    /// <summary>
    /// For example, water falls from 1.0 to 0 in 8 hours, vegies and fruit in 6, and sweets in 1
    /// hour.
    /// </summary>
    public float d_petHunger_water = 8;
    public float d_petHunger_meat = 8;
    public float d_petHunger_fish = 8;
    public float d_petHunger_vegan = 6;
    public float d_petHunger_fruit = 6;
    public float d_petHunger_sweet = 1;

    public float d_petHunger_weigh = 24;

    public float d_petHappy_activegame = 18;
    public float d_petHappy_braingame = 18;
    public float d_petHappy_sweet = 1;

    public float d_petClean_wash = 24 * 2;
    public float d_petClean_popo = 24;

    public float d_petBeaty_wash = 24 * 2;
    public float d_petBeaty_food = 24 * 2;

    /// <summary>
    /// Mood chosen in PetUpdate and displayed by PetEmotionsCheck.
    /// </summary>
    public PetEmotions emo = PetEmotions.happy80;
    public PetDirty dirty;

    /// <summary>
    /// True while petHealt_ache is at or below 0.3. It lowers health in PetUpdate and shows the
    /// head-ache sprite.
    /// </summary>
    public bool ache = false;
    /// <summary>
    /// sleep_time is the scheduled sleep window. sleep becomes true only after the pet has spent
    /// wake_up_time seconds inside that window.
    /// </summary>
    public bool sleep = false;
    public bool sleep_time = false;
    /// <summary>
    /// Seconds spent in the current sleep window. Tapping resets it to 0, which keeps the pet awake
    /// for another wake_up_time seconds.
    /// </summary>
    public float _wake_up_time = 0.0f;
    public float wake_up_time = 8.0f;
    /// <summary>
    /// Taps needed to wake a sleeping pet. _wake_up_tap counts them.
    /// </summary>
    public int wake_up_tap = 3;
    public int _wake_up_tap = 0;
    /// <summary>
    /// eat and care stay true while their countdowns run down. PetFeed and PetCare start those
    /// countdowns at eat_time and care_time, and eat switches the mood to eating.
    /// </summary>
    public bool eat = false;
    public float _eat_time = 0.0f;
    public float eat_time = 0.5f;
    public bool care = false;
    public float _care_time = 0.0f;
    public float care_time = 0.5f;

    /// <summary>
    /// CreateSprites instantiates these from the matching PetSpriteCollection. PetCheck keeps at
    /// most one form active.
    /// </summary>
    public GameObject petEgg;
    public GameObject petSmall;
    public GameObject petMedium;
    public GameObject petBig;

    public GameObject petEgg_sleep;
    public GameObject petSmall_sleep;
    public GameObject petMedium_sleep;
    public GameObject petBig_sleep;

    /// <summary>
    /// Grave instance created from the petDead_obj prefab.
    /// </summary>
    public GameObject petDead;

    /// <summary>
    /// Form object active now. _current_old holds the previous one, and PetCheck compares the two
    /// to spot form changes.
    /// </summary>
    public GameObject _current;
    GameObject _current_old;
    public GameObject petDead_obj;

    /// <summary>
    /// Tint for the current time of day, applied to every sprite in sprites.
    /// </summary>
    public Color _color;

    public List<PetSpriteCollection> collections = new List<PetSpriteCollection>();
    GlobalClass gv;

    public List<GameObject> emotions = new List<GameObject>();
    public List<GameObject> dirtys = new List<GameObject>();

    /// <summary>
    /// Every tk2dSprite under the instantiated forms and the grave, gathered by CreateSprites for
    /// tinting.
    /// </summary>
    public List<tk2dSprite> sprites = new List<tk2dSprite>();

    /// <summary>
    /// Seconds between thought bubbles. The counter starts at 10, so the first bubble comes 5
    /// seconds after start.
    /// </summary>
    public float comics_timer = 15.0f;
    float _comics_timer = 10.0f;

    /// <summary>
    /// Names shared by all types. CreateNewPet appends the list for the new type before picking one
    /// at random.
    /// </summary>
    public List<string> petNames = new List<string>();
    public List<string> foxNames = new List<string>();
    public List<string> kittenNames = new List<string>();
    public List<string> rabbitNames = new List<string>();
    public List<string> lemurNames = new List<string>();
    public List<string> doggyNames = new List<string>();
    public List<string> piggyNames = new List<string>();

    /// <summary>
    /// Cached own transform, used as the spawn point and parent for the form objects.
    /// </summary>
    public Transform mTrans;

    // Use this for initialization
    void Awake()
    {
        // Done in Awake, so gv.pet is set before any Start method in the scene runs.
        gv = GameObject.Find("GlobalClass").GetComponent<GlobalClass>();
        if (gv != null)
        {
            gv.pet = this;
        }
    }

    void Start()
    {
        // Cached before CreateSprites, which positions and parents the new objects with it.
        mTrans = transform;

        // Applies the time spent away before anything is built. A gap over 96 hours can kill the
        // pet here.
        PetUpdate(gv.manager.loginDeltaTime);
        CreateSprites();

        // Food preferences for the loaded pet come from PetMath.
        bestfood.AddRange(PetMath.BestFood(this));
        badfood.AddRange(PetMath.BadFood(this));

        age_hard_feed = 1f;
        age_hard_game = 1f;
        age_hard_care = 1f;

        // Older pets need more care. At age 4, feed 0.4 becomes 0.24, game 0.4 becomes 0.24 and
        // wash 0.35 becomes 0.28.
        if (petAge == 3)
        {
            age_hard_feed = 0.8f;
            age_hard_game = 0.8f;
            age_hard_care = 1f;
        }
        if (petAge == 4)
        {
            age_hard_feed = 0.6f;
            age_hard_game = 0.6f;
            age_hard_care = 0.8f;
        }

        // Multiplied once per Start. A pet that grows during the session keeps the factors it
        // started with.
        feed *= age_hard_feed;
        game *= age_hard_game;
        wash *= age_hard_care;
        wash_beaty *= age_hard_care;
    }

    // Update is called once per frame
    void Update()
    {
        // Live pets run the whole simulation; dead pets only refresh the grave and the tint.
        if (!dead)
        {
            // Sleep schedule by local hour: 0–6 sleep, 8–13 awake, 14 nap, 15–21 awake, 22–23
            // sleep. Hour 7 matches no branch, so sleep_time keeps the value it had on the
            // previous frame.
            if (DateTime.Now.Hour < 7)
            {
                sleep_time = true;
            }
            else if (DateTime.Now.Hour >= 8 && DateTime.Now.Hour < 14)
            {
                sleep_time = false;
            }
            else if (DateTime.Now.Hour >= 14 && DateTime.Now.Hour < 15)
            {
                sleep_time = true;
            }
            else if (DateTime.Now.Hour >= 15 && DateTime.Now.Hour < 22)
            {
                sleep_time = false;
            }
            else if (DateTime.Now.Hour >= 22)
            {
                sleep_time = true;
            }

            if (no_sleep)
            {
                sleep_time = false;
            }

            // Eggs and empty slots never sleep. After wake_up_time seconds in the window the pet
            // falls asleep. The exception is while a tutorial manager exists and its tutorial is
            // not complete.
            if (sleep_time && petAge != 1 && petAge != 0)
            {
                if (_wake_up_time < wake_up_time)
                {
                    _wake_up_time += Time.deltaTime;
                }
                if (_wake_up_time >= wake_up_time)
                {
                    if (Tutorial_Manager.Instance != null)
                    {
                        if (Tutorial_Manager.Instance.complete)
                        {
                            sleep = true;
                        }
                        else
                        {
                            sleep = false;
                        }
                    }
                    else
                    {
                        sleep = true;
                    }
                }
                else
                {
                    sleep = false;
                }

            }
            else
            {
                // Leaving the window resets the timer, so the next window starts its delay again
                // from zero.
                _wake_up_time = 0.0f;
                sleep = false;
            }

            // Countdowns started by PetFeed and PetCare. While they run, the pet shows eating or
            // care.
            if (_eat_time > 0.0f && petAge != 1 && petAge != 0)
            {
                _eat_time -= Time.deltaTime;
                eat = true;
            }
            else
            {
                eat = false;
            }

            if (_care_time > 0.0f && petAge != 1 && petAge != 0)
            {
                _care_time -= Time.deltaTime;
                care = true;
            }
            else
            {
                care = false;
            }

            // Order matters. PetCheck uses the sleep value just decided, while the mood and dirt
            // shown come from the stats of the last PetUpdate, which runs after these checks.
            PetAgeCheck();
            PetWeightCheck();
            PetCheck();
            PetEmotionsCheck();
            PetDirtyCheck();
            // Real-time decay for hatched pets. The !dead test repeats the outer one.
            if (petAge != 1 && petAge != 0 && !dead)
            {
                _petLifeTime += Time.deltaTime;
                PetUpdate(Time.deltaTime);
            }
            // Picks the pet tint for the global time of day. The day case uses the shared day
            // colour rather than a pet-specific one.
            if (gv.currentToD == TimesofDay.morning)
            {
                _color = gv.color_morning_pet;
            }
            if (gv.currentToD == TimesofDay.day)
            {
                _color = gv.color_day;
            }
            if (gv.currentToD == TimesofDay.evening)
            {
                _color = gv.color_evening_pet;
            }
            if (gv.currentToD == TimesofDay.night)
            {
                _color = gv.color_night_pet;
            }
            if (gv.currentToD == TimesofDay.rain)
            {
                _color = gv.color_rain_pet;
            }
            // Only sprites whose colour differs are written.
            foreach (tk2dSprite s in sprites)
            {
                if(s.color!=_color)
                s.color = _color;
            }

            // Fixed 4-second cycle for the wake-up tap count; it is not started by the first tap.
            _reset_timer += Time.deltaTime;

            if (_reset_timer >= 4.0f)
            {
                _reset_timer = 0.0f;
                _wake_up_tap = 0;
            }

            // Fires a thought bubble every comics_timer seconds of unpaused play.
            _comics_timer += Time.deltaTime;
            if (_comics_timer >= comics_timer)
            {
                _comics_timer = 0.0f;
                PetComicsEmoCreate();
            }

        }
        else
        {
            // Keeps the grave visible and tinted; no stats change while dead.
            PetCheck();
            if (gv.currentToD == TimesofDay.morning)
            {
                _color = gv.color_morning_pet;
            }
            if (gv.currentToD == TimesofDay.day)
            {
                _color = gv.color_day;
            }
            if (gv.currentToD == TimesofDay.evening)
            {
                _color = gv.color_evening_pet;
            }
            if (gv.currentToD == TimesofDay.night)
            {
                _color = gv.color_night_pet;
            }
            if (gv.currentToD == TimesofDay.rain)
            {
                _color = gv.color_rain_pet;
            }
            foreach (tk2dSprite s in sprites)
            {
                if(s.color!=_color)
                s.color = _color;
            }
        }
    }

    /// <summary>
    /// Advances the simulation by _dt seconds. Update calls it every frame, and Start calls it once
    /// with the away time. Nothing changes for ages 0 and 1.
    /// </summary>
    public void PetUpdate(float _dt)
    {
        if (petAge!=1 && petAge!=0)
        {
            // Each need falls by _dt / (d hours × 3600). For example, a 60 s step lowers water by
            // 60/8/3600 ≈ 0.0021. The > 0 guard skips needs that are already empty, and the clamp
            // below fixes any overshoot.
            petLifeTime += _dt;
            if (petHunger_water > 0.0f) { petHunger_water -= _dt / d_petHunger_water / m; }
            if (petHunger_meat > 0.0f) { petHunger_meat -= _dt / d_petHunger_meat / m; }
            if (petHunger_fish > 0.0f) { petHunger_fish -= _dt / d_petHunger_fish / m; }
            if (petHunger_vegan > 0.0f) { petHunger_vegan -= _dt / d_petHunger_vegan / m; }
            if (petHunger_fruit > 0.0f) { petHunger_fruit -= _dt / d_petHunger_fruit / m; }
            if (petHunger_sweet > 0.0f) { petHunger_sweet -= _dt / d_petHunger_sweet / m; }

            if (petHappy_activegame > 0.0f) { petHappy_activegame -= _dt / d_petHappy_activegame / m; }
            if (petHappy_braingame > 0.0f) { petHappy_braingame -= _dt / d_petHappy_braingame / m; }
            if (petHappy_sweet > 0.0f) { petHappy_sweet -= _dt / d_petHappy_sweet / m; }

            if (petClean_wash > 0.0f)
            {
                petClean_wash -= _dt / d_petClean_wash / m;
            }
            if (petClean_popo > 0.0f)
            {
                petClean_popo -= _dt / d_petClean_popo / m;
            }
            if (petBeaty_wash > 0.0f)
            {
                petBeaty_wash -= _dt / d_petBeaty_wash / m;
            }
            if (petBeaty_food > 0.0f)
            {
                petBeaty_food -= _dt / d_petBeaty_food / m;

            }

            // Clamp every sub-value to 0–1.2, covering both decay overshoot and earlier player
            // boosts.
            if (petHunger_water > 1.2f) { petHunger_water = 1.2f; } else if (petHunger_water < 0.0f) { petHunger_water = 0.0f; }
            if (petHunger_meat > 1.2f) { petHunger_meat = 1.2f; } else if (petHunger_meat < 0.0f) { petHunger_meat = 0.0f; }
            if (petHunger_fish > 1.2f) { petHunger_fish = 1.2f; } else if (petHunger_fish < 0.0f) { petHunger_fish = 0.0f; }
            if (petHunger_vegan > 1.2f) { petHunger_vegan = 1.2f; } else if (petHunger_vegan < 0.0f) { petHunger_vegan = 0.0f; }
            if (petHunger_fruit > 1.2f) { petHunger_fruit = 1.2f; } else if (petHunger_fruit < 0.0f) { petHunger_fruit = 0.0f; }
            if (petHunger_sweet > 1.2f) { petHunger_sweet = 1.2f; } else if (petHunger_sweet < 0.0f) { petHunger_sweet = 0.0f; }

            if (petHappy_activegame > 1.2f) { petHappy_activegame = 1.2f; } else if (petHappy_activegame < 0.0f) { petHappy_activegame = 0.0f; }
            if (petHappy_braingame > 1.2f) { petHappy_braingame = 1.2f; } else if (petHappy_braingame < 0.0f) { petHappy_braingame = 0.0f; }
            if (petHappy_sweet > 1.2f) { petHappy_sweet = 1.2f; } else if (petHappy_sweet < 0.0f) { petHappy_sweet = 0.0f; }

            if (petClean_wash > 1.2f) { petClean_wash = 1.2f; } else if (petClean_wash < 0.0f) { petClean_wash = 0.0f; }
            if (petClean_popo > 1.2f) { petClean_popo = 1.2f; } else if (petClean_popo < 0.0f) { petClean_popo = 0.0f; }

            if (petBeaty_wash > 1.2f) { petBeaty_wash = 1.2f; } else if (petBeaty_wash < 0.0f) { petBeaty_wash = 0.0f; }
            if (petBeaty_food > 1.2f) { petBeaty_food = 1.2f; } else if (petBeaty_food < 0.0f) { petBeaty_food = 0.0f; }

            // PetMath combines the clamped sub-values into the four aggregates, which are clamped
            // further down.
            petHealt = PetMath.Healt(this);
            petHunger = PetMath.Hunger(this);
            petHappy = PetMath.Happy(this);
            petBeaty = PetMath.Beaty(this);

            // Starving (aggregate hunger under 0.105) requests a weight loss of 1/80 unit per hour
            // of _dt. SetPetWeight limits it to its floor.
            if (petHunger < 0.105f)
            {
                SetPetWeight(-_dt / 80 / m);
            }

            // Health drains while the pet is dirty, unkempt or starving. petHunger here is still
            // unclamped, so it can be exactly 0.
            if (petHealt_ache > 0.0f)
            {
                if (petClean_popo < 0.1f || petBeaty_wash < 0.1f || petHunger == 0f)
                {
                    petHealt_ache -= _dt / d_petHealt_ache / m;
                }
            }
            // Empty water adds half the drain rate, and rain without an umbrella adds another full
            // rate. These apply even at 0, and the clamp below restores 0.
            if (petHunger_water == 0.0f)
            {
                petHealt_ache -= 0.5f * _dt / d_petHealt_ache / m;
            }
            if (!gv.umbrella && gv.rain)
            {
                petHealt_ache -= _dt / d_petHealt_ache / m;
            }

            // Self-healing: from just above 0.55 up to 1.05, ache rises 0.9 per hour. That is far
            // faster than the combined drains of at most 2.5/96 per hour, so only a pet pushed to
            // 0.55 or below by other means stays sick.
            if (petHealt_ache > 0.55f && petHealt_ache <= 1.05f)
            {
                petHealt_ache += 0.9f * _dt / m;
            }
            if (petHealt_ache > 1.2f) { petHealt_ache = 1.2f; } else if (petHealt_ache < 0.0f) { petHealt_ache = 0.0f; }
            // At or below 0.3 the pet counts as sick.
            if (petHealt_ache <= 0.3f)
            {
                ache = true;
            }
            else { ache = false; }

            // Sickness subtracts 0.6 minus the ache value before the 0.2 floor. For example, ache
            // 0.2 lowers health by 0.4, and ache 0 lowers it by 0.6.
            if (ache)
            {
                petHealt -= 0.6f - petHealt_ache;
            }

            // Final aggregate ranges: health 0.2–1, the others 0.1–1.
            if (petHealt > 1.0f) { petHealt = 1.0f; } else if (petHealt < 0.2f) { petHealt = 0.2f; }
            if (petHunger > 1.0f) { petHunger = 1.0f; } else if (petHunger < 0.1f) { petHunger = 0.1f; }
            if (petHappy > 1.0f) { petHappy = 1.0f; } else if (petHappy < 0.1f) { petHappy = 0.1f; }
            if (petBeaty > 1.0f) { petBeaty = 1.0f; } else if (petBeaty < 0.1f) { petBeaty = 0.1f; }

            if (no_emotion)
            {
                emo = PetEmotions.happy80;
            }
            else
            {

                // Health sets the base mood, using bands at 0.8, 0.6, 0.4 and 0.3.
                if (petHealt > 0.8f)
                {
                    emo = PetEmotions.happy100;
                }
                else if (petHealt <= 0.8f && petHealt > 0.6f)
                {
                    emo = PetEmotions.happy80;
                }
                else if (petHealt <= 0.6f && petHealt > 0.4f)
                {
                    emo = PetEmotions.happy60;
                }
                else if (petHealt <= 0.4f && petHealt > 0.3f)
                {
                    emo = PetEmotions.happy40;
                }
                else if (petHealt <= 0.3f)
                {
                    emo = PetEmotions.happy20;
                }

                // Hunger at or below 0.6 overrides that mood in either direction. Health 0.9 with
                // hunger 0.35 gives happy40, and health 0.25 with hunger 0.5 gives happy60.
                if (petHunger <= 0.6f && petHunger > 0.4f)
                {
                    emo = PetEmotions.happy60;
                }
                else if (petHunger <= 0.4f && petHunger > 0.3f)
                {
                    emo = PetEmotions.happy40;
                }
                else if (petHunger <= 0.3f)
                {
                    emo = PetEmotions.happy20;
                }

                // Both the sleep window and actual sleep show the sleep mood. Eating then
                // overrides sleep. Rain without an umbrella overrides the rest unless the pet is
                // asleep or eating.
                if (sleep_time && !sleep)
                {
                    emo = PetEmotions.sleep;
                }

                if (sleep)
                {
                    emo = PetEmotions.sleep;
                }
                if (eat)
                {
                    emo = PetEmotions.eat;
                }
                if (!gv.umbrella && gv.rain && !sleep && !eat)
                {
                    emo = PetEmotions.happy20;
                }
            }
            // A step over 96 hours (345600 s) can only come from the away time. Random.Range(0,
            // 100) returns 0–99, and values 51–99 kill the pet, which is a 49% chance.
            if (_dt > 96 * 60 * 60)
            {
                if (UnityEngine.Random.Range(0, 100) > 50)
                {
                    PetDead();
                }
            }
        }
    }

    /// <summary>
    /// Activates the form object for the current age and sleep state and hides the others, or shows
    /// the grave when dead. The active one is recorded in _current.
    /// </summary>
    void PetCheck()
    {

        if (!dead)
        {
            petDead.SetActive(false);
            // Nothing is switched until CreateSprites has filled all eight form fields.
            if (petEgg != null && petSmall != null && petMedium != null && petBig != null)
            {
                if (petEgg_sleep != null && petSmall_sleep != null && petMedium_sleep != null && petBig_sleep != null)
                {
                    if (!sleep)
                    {

                        petEgg_sleep.SetActive(false);
                        petSmall_sleep.SetActive(false);
                        petMedium_sleep.SetActive(false);
                        petBig_sleep.SetActive(false);

                        // Ages outside 0–4 match no branch and leave _current as it was.
                        if (petAge == 1)
                        {
                            petEgg.SetActive(true);
                            petSmall.SetActive(false);
                            petMedium.SetActive(false);
                            petBig.SetActive(false);

                            _current = petEgg;
                        }
                        else if (petAge == 2)
                        {
                            petEgg.SetActive(false);
                            petSmall.SetActive(true);
                            petMedium.SetActive(false);
                            petBig.SetActive(false);

                            _current = petSmall;
                        }
                        else if (petAge == 3)
                        {
                            petEgg.SetActive(false);
                            petSmall.SetActive(false);
                            petMedium.SetActive(true);
                            petBig.SetActive(false);

                            _current = petMedium;
                        }
                        else if (petAge == 4)
                        {
                            petEgg.SetActive(false);
                            petSmall.SetActive(false);
                            petMedium.SetActive(false);
                            petBig.SetActive(true);

                            _current = petBig;
                        }
                        else if (petAge == 0)
                        {
                            petEgg.SetActive(false);
                            petSmall.SetActive(false);
                            petMedium.SetActive(false);
                            petBig.SetActive(false);

                            _current = null;
                        }
                    }
                    else if (sleep)
                    {
                        petEgg.SetActive(false);
                        petSmall.SetActive(false);
                        petMedium.SetActive(false);
                        petBig.SetActive(false);

                        if (petAge == 1)
                        {
                            petEgg_sleep.SetActive(true);
                            petSmall_sleep.SetActive(false);
                            petMedium_sleep.SetActive(false);
                            petBig_sleep.SetActive(false);
                            _current = petEgg_sleep;
                        }
                        else if (petAge == 2)
                        {
                            petEgg_sleep.SetActive(false);
                            petSmall_sleep.SetActive(true);
                            petMedium_sleep.SetActive(false);
                            petBig_sleep.SetActive(false);
                            _current = petSmall_sleep;
                        }
                        else if (petAge == 3)
                        {
                            petEgg_sleep.SetActive(false);
                            petSmall_sleep.SetActive(false);
                            petMedium_sleep.SetActive(true);
                            petBig_sleep.SetActive(false);
                            _current = petMedium_sleep;
                        }
                        else if (petAge == 4)
                        {
                            petEgg_sleep.SetActive(false);
                            petSmall_sleep.SetActive(false);
                            petMedium_sleep.SetActive(false);
                            petBig_sleep.SetActive(true);
                            _current = petBig_sleep;
                        }
                        else if (petAge == 0)
                        {
                            petEgg_sleep.SetActive(false);
                            petSmall_sleep.SetActive(false);
                            petMedium_sleep.SetActive(false);
                            petBig_sleep.SetActive(false);
                            _current = null;
                        }
                    }

                    // A switch between two real forms calls gv.scene_items.GoToParent() and then
                    // PetCrop, so the hat crop is reapplied to the new form. Growing, falling
                    // asleep, waking and returning from the grave all count as switches. The first
                    // assignment, while _current_old is still null, skips this.
                    if(_current!=_current_old)
                    {
                        if(_current!=null)
                        {
                            if(_current_old!=null)
                            {
                                gv.scene_items.GoToParent();
                                PetCrop();
                            }
                        }
                    }

                    // Runs every frame for live pets. For ages 2–4 it needs _current to carry a
                    // PetSpritesClass.
                    PetAcheCheck();
                    _current_old = _current;
                }

            }
        }
        else
        {
            // Setting _current_old to the grave makes revival count as a form change on the next
            // live PetCheck.
            _current = petDead;
            _current_old = _current;

			if (_current!=null)
			{
				_current.SetActive(true);
			}

			// Each form is hidden only if it exists, so the grave can show even when form creation
			// failed.
			if(petEgg_sleep!=null)
				petEgg_sleep.SetActive(false);

			if(petSmall_sleep!=null)
				petSmall_sleep.SetActive(false);

			if(petMedium_sleep!=null)
				petMedium_sleep.SetActive(false);

			if(petBig_sleep!=null)
				petBig_sleep.SetActive(false);

			if(petEgg!=null)
				petEgg.SetActive(false);

			if(petSmall!=null)
				petSmall.SetActive(false);

			if(petMedium!=null)
				petMedium.SetActive(false);

			if(petBig!=null)
				petBig.SetActive(false);
        }
    }

    /// <summary>
    /// Grows the pet by lifetime: 7 days (604800 s) gives age 3 and 14 days gives age 4. Because of
    /// the else-if, a small pet already past 14 days becomes 3 on one call and 4 on the next.
    /// petLifeTime only advances in PetUpdate for ages 2–4, so an egg is promoted only if it
    /// already holds 7 days.
    /// </summary>
    public void PetAgeCheck()
    {
        if (petLifeTime / 86400f >= 7f && petAge < 3)
        {
            petAge = 3;
        }
        else if (petLifeTime / 86400f >= 14f && petAge < 4)
        {
            petAge = 4;
        }
    }

    /// <summary>
    /// Enforces per-age weight limits every frame. An egg weighs exactly 1, and ages 2–4 are capped
    /// at 40, 80 and 100. There is no lower bound here, and other ages are left alone.
    /// </summary>
    public void PetWeightCheck()
    {
        if(petAge==1)
        {
            if(weight<1)
            weight = 1;

            if(weight>1)
            weight = 1;
        }
        else if(petAge==2)
        {
            if(weight>40)
            weight = 40;
        }
        else if(petAge==3)
        {
            if(weight>80)
            weight = 80;
        }
        else if(petAge==4)
        {
            if(weight>100)
            weight = 100;
        }
    }

    /// <summary>
    /// Activates the emotion object whose PetEmotionsCollections type equals emo and hides the
    /// others. Objects without that component are left as they are.
    /// </summary>
    public void PetEmotionsCheck()
    {
        foreach (GameObject obj in emotions)
        {
            if (obj.GetComponent<PetEmotionsCollections>() != null)
            {
                PetEmotions type = obj.GetComponent<PetEmotionsCollections>().type;
                if (type == emo)
                {
                    obj.SetActive(true);
                }
                else
                {
                    obj.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Picks one thought bubble at random from a weighted pool built from the current needs, and
    /// shows it through gv.comics. Sleeping pets, eggs and age 0 get none.
    /// </summary>
    public void PetComicsEmoCreate()
    {
        if (petAge != 0 && petAge != 1 && !sleep)
        {
            if (gv.comics != null)
            {
                List<ComicsType> wishes = new List<ComicsType>();
                ComicsType wish = ComicsType.none;

                // When hungry, each favourite solid food is added twice, so it is twice as likely
                // as a single-entry wish.
                if (petHunger <= 0.7f)
                {
                    if (FoodCheck(ItemSubType.meat, bestfood))
                    {
                        wishes.Add(ComicsType.emo_eat_meat);
                        wishes.Add(ComicsType.emo_eat_meat);
                    }
                    if (FoodCheck(ItemSubType.fish, bestfood))
                    {
                        wishes.Add(ComicsType.emo_eat_fish);
                        wishes.Add(ComicsType.emo_eat_fish);
                    }
                    if (FoodCheck(ItemSubType.fruit, bestfood))
                    {
                        wishes.Add(ComicsType.emo_eat_fruit);
                        wishes.Add(ComicsType.emo_eat_fruit);
                    }
                    if (FoodCheck(ItemSubType.vegies, bestfood))
                    {
                        wishes.Add(ComicsType.emo_eat_vegan);
                        wishes.Add(ComicsType.emo_eat_vegan);
                    }
                }
                // Water, sweets, washing and cleaning are single entries, each with its own
                // threshold.
                if (petHunger_water <= 0.7f)
                {
                    wishes.Add(ComicsType.emo_eat_water);
                }
                if (petHunger_sweet <= 0.8f)
                {
                    wishes.Add(ComicsType.emo_eat_sweet);
                }
                if (petClean_wash <= 0.6f)
                {
                    wishes.Add(ComicsType.emo_wash);
                }
                if (petClean_popo <= 0.6f)
                {
                    wishes.Add(ComicsType.emo_clean);
                }

                // Both game needs add the same entry, so having both low doubles the chance of a
                // game bubble.
                if (petHappy_activegame <= 0.7f)
                {
                    wishes.Add(ComicsType.emo_game);
                }
                if (petHappy_braingame <= 0.7f)
                {
                    wishes.Add(ComicsType.emo_game);
                }

                // Five entries make sleepiness dominate during the sleep window.
                if (sleep_time)
                {
                    wishes.Add(ComicsType.emo_sleep);
                    wishes.Add(ComicsType.emo_sleep);
                    wishes.Add(ComicsType.emo_sleep);
                    wishes.Add(ComicsType.emo_sleep);
                    wishes.Add(ComicsType.emo_sleep);
                }

                // Three none entries dilute the sun bubble. With nothing else in the pool, the sun
                // shows 1 time in 4, and otherwise none is sent.
                if (emo == PetEmotions.happy100)
                {
                    wishes.Add(ComicsType.emo_sun);
                    wishes.Add(ComicsType.none);
                    wishes.Add(ComicsType.none);
                    wishes.Add(ComicsType.none);
                }

                // Rain without an umbrella discards every other wish.
                if (!gv.umbrella && gv.rain)
                {
                    wishes.Clear();
                    wishes.Add(ComicsType.emo_rain);
                }


                // If nothing was added, wish stays none.
                if (wishes.Count > 0)
                {
                    // Integer Random.Range excludes its upper bound, so every entry is equally
                    // likely. With five sleep entries and one water entry, sleep is picked 5 times
                    // in 6.
                    int i = UnityEngine.Random.Range(0, wishes.Count);
                    wish = wishes[i];
                }
                // Bubbles last 5 seconds; rain lasts 15 and sun lasts 8.
                float duration = 5.0f;
                if (wish == ComicsType.emo_rain)
                {
                    duration = 15.0f;
                }
                if (wish == ComicsType.emo_sun)
                {
                    duration = 8.0f;
                }
                // Sent even when the wish is none.
                gv.comics.ComicsCreateEmo(wish, true, duration);
            }
        }
    }

    /// <summary>
    /// Turns beauty into a number of dirt overlays: above 0.9 none, (0.7, 0.9] one, (0.6, 0.7] two,
    /// (0.5, 0.6] three, (0.3, 0.5] four, and at or below 0.3 all five. For example, beauty 0.55
    /// shows dirty_01 to dirty_03 and hides dirty_04 and dirty_05.
    /// </summary>
    public void PetDirtyCheck()
    {
        bool one = false;
        bool two = false;
        bool three = false;
        bool four = false;
        bool five = false;
        if (petBeaty <= 0.9f && petBeaty > 0.7f)
        {
            one = true;
        }
        else if (petBeaty <= 0.7f && petBeaty > 0.6f)
        {
            one = true;
            two = true;
        }
        else if (petBeaty <= 0.6f && petBeaty > 0.5f)
        {
            one = true;
            two = true;
            three = true;
        }
        else if (petBeaty <= 0.5f && petBeaty > 0.3f)
        {
            one = true;
            two = true;
            three = true;
            four = true;
        }
        else if (petBeaty <= 0.3f)
        {
            one = true;
            two = true;
            three = true;
            four = true;
            five = true;
        }

        // Each overlay object is switched by its own PetDirtyCollections type. Objects without the
        // component are skipped.
        foreach (GameObject obj in dirtys)
        {
            if (obj.GetComponent<PetDirtyCollections>() != null)
            {
                PetDirty type_d = obj.GetComponent<PetDirtyCollections>().type;
                if (one && type_d == PetDirty.dirty_01)
                {
                    obj.SetActive(true);
                }
                else if(!one && type_d == PetDirty.dirty_01)
                {
                    obj.SetActive(false);
                }

                if (two && type_d == PetDirty.dirty_02)
                {
                    obj.SetActive(true);
                }
                else if (!two && type_d == PetDirty.dirty_02)
                {
                    obj.SetActive(false);
                }

                if (three && type_d == PetDirty.dirty_03)
                {
                    obj.SetActive(true);
                }
                else if (!three && type_d == PetDirty.dirty_03)
                {
                    obj.SetActive(false);
                }

                if (four && type_d == PetDirty.dirty_04)
                {
                    obj.SetActive(true);
                }
                else if (!four && type_d == PetDirty.dirty_04)
                {
                    obj.SetActive(false);
                }

                if (five && type_d == PetDirty.dirty_05)
                {
                    obj.SetActive(true);
                }
                else if (!five && type_d == PetDirty.dirty_05)
                {
                    obj.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Shows the head-ache sprite on the current form while ache is true. For ages other than 0 and
    /// 1, it expects _current to be set and to carry a PetSpritesClass.
    /// </summary>
    public void PetAcheCheck()
    {
        if (petAge != 0 && petAge != 1)
        {
            if (ache)
            {
                _current.GetComponent<PetSpritesClass>().head_ache_sprite.SetActive(true);
            }
            else
            {
                _current.GetComponent<PetSpritesClass>().head_ache_sprite.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Applies one food item. It starts the eating countdown, raises the matching needs and weight,
    /// may cost health for overfeeding, plays a sound and counts an achievement, then applies the
    /// favourite or disliked food effects. Item types with no branch here still start the countdown
    /// and still get those last checks.
    /// </summary>
    public void PetFeed(ItemSubType _type)
    {
        _eat_time = eat_time;

        // The overfeeding test uses the need before this meal is added. Above 0.9 it costs
        // 0.01–0.05 × weight/20, for example 0.02–0.1 for a 40-unit pet.
        if (_type == ItemSubType.meat)
        {
            {
                if (petHunger_meat > 0.9f)
                {
                    petHealt_ache -= UnityEngine.Random.Range(0.01f, 0.05f) * weight / 20f;
                }
                SetPetWeight(d_weight);
                // Not clamped here; PetUpdate caps it at 1.2 on its next run.
                petHunger_meat += feed;
                totalHunger_meat += feed;
            }

            // A disliked food plays the disgusted sound instead of the normal eating sound. No
            // sound plays when gv.sound is off.
            if (gv.sound)
            {
                if (FoodCheck(_type, badfood))
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat_fu);
                }
                else
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat);
                }
            }
            // Counted only if an achievement library instance exists.
            if (AchievementLibrary.Instance != null)
            {
                AchievementLibrary.Instance.SetProgress(AchievementType.pet_feed, 1);
            }
        }
        if (_type == ItemSubType.fish)
        {
            {
                if (petHunger_fish > 0.9f)
                {
                    petHealt_ache -= UnityEngine.Random.Range(0.01f, 0.05f) * weight / 20f;
                }
                SetPetWeight(d_weight);
                petHunger_fish += feed;
                totalHunger_fish += feed;
            }
            if (gv.sound)
            {
                if (FoodCheck(_type, badfood))
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat_fu);
                }
                else
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat);
                }
            }
            if (AchievementLibrary.Instance != null)
            {
                AchievementLibrary.Instance.SetProgress(AchievementType.pet_feed, 1);
            }
        }
        // Vegies and fruit have no overfeeding penalty and add 0.8 × d_weight.
        if (_type == ItemSubType.vegies)
        {

            {
                SetPetWeight(0.8f * d_weight);

                petHunger_vegan += feed;
                totalHunger_vegan += feed;
            }
            if (gv.sound)
            {
                if (FoodCheck(_type, badfood))
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat_fu);
                }
                else
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat);
                }
            }
            if (AchievementLibrary.Instance != null)
            {
                AchievementLibrary.Instance.SetProgress(AchievementType.pet_feed, 1);
            }
        }
        if (_type == ItemSubType.fruit)
        {

            {
                SetPetWeight(0.8f * d_weight);

                petHunger_fruit += feed;
                totalHunger_fruit += feed;
            }
            if (gv.sound)
            {
                if (FoodCheck(_type, badfood))
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat_fu);
                }
                else
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat);
                }
            }
            if (AchievementLibrary.Instance != null)
            {
                AchievementLibrary.Instance.SetProgress(AchievementType.pet_feed, 1);
            }
        }
        // Desserts penalise sooner and harder: the sweet need only has to exceed 0.6, and the cost
        // goes up to 0.1 × weight/20. They also raise sweet happiness and add feed_unbeaty to
        // petBeaty_food.
        if (_type == ItemSubType.dessert)
        {
            {
                if (petHunger_sweet > 0.6f)
                {
                    petHealt_ache -= UnityEngine.Random.Range(0.01f, 0.1f) * weight / 20f;
                }
                SetPetWeight(d_weight);
                petHunger_sweet += feed;
                totalHunger_sweet += feed;
                petHappy_sweet += feed_happy;
                totalHappy_sweet += feed_happy;
                petBeaty_food += feed_unbeaty;
                totalBeaty_food += feed_unbeaty;
            }
            if (gv.sound)
            {
                if (FoodCheck(_type, badfood))
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat_fu);
                }
                else
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat);
                }
            }
            if (AchievementLibrary.Instance != null)
            {
                AchievementLibrary.Instance.SetProgress(AchievementType.pet_sweet, 1);
            }
        }
        // Water adds only a tenth of the base weight and plays the drinking sound.
        if (_type == ItemSubType.water)
        {
            {
                if (petHunger_water > 0.9f)
                {
                    petHealt_ache -= UnityEngine.Random.Range(0.01f, 0.05f) * weight / 20f;
                }
                SetPetWeight(0.1f * d_weight);
                petHunger_water += feed;
                totalHunger_water += feed;
            }
            if (gv.sound)
            {
                if (FoodCheck(_type, badfood))
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat_fu);
                }
                else
                {
                    gv.sound_manager.PlayPet(PetSound.pet_drink);
                }
            }
            if (AchievementLibrary.Instance != null)
            {
                AchievementLibrary.Instance.SetProgress(AchievementType.pet_drink, 1);
            }
        }
        // Milk, cheese and sashimi test overfeeding against the aggregate petHunger as last
        // computed by PetUpdate. Milk spreads feed/5 over the four solid needs, gives the full
        // feed to water, and adds sweet happiness only in the evening.
        if (_type == ItemSubType.milk)
        {
            {
                if (petHunger > 0.9f)
                {
                    petHealt_ache -= UnityEngine.Random.Range(0.01f, 0.05f) * weight / 20f;
                }
                SetPetWeight(0.3f * d_weight);
                petHunger_meat += feed / 5f;
                totalHunger_meat += feed / 5f;

                petHunger_fish += feed / 5f;
                totalHunger_fish += feed / 5f;

                petHunger_vegan += feed / 5f;
                totalHunger_vegan += feed / 5f;

                petHunger_fruit += feed / 5f;
                totalHunger_fruit += feed / 5f;

                petHunger_water += feed;
                totalHunger_water += feed;

                if (gv.currentToD == TimesofDay.evening)
                {
                    petHappy_sweet += feed_happy;
                    totalHappy_sweet += feed_happy;
                }
            }
            if (gv.sound)
            {
                if (FoodCheck(_type, badfood))
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat_fu);
                }
                else
                {
                    gv.sound_manager.PlayPet(PetSound.pet_drink);
                }
            }
            if (AchievementLibrary.Instance != null)
            {
                AchievementLibrary.Instance.SetProgress(AchievementType.pet_drink, 1);
            }
        }
        // Cheese spreads feed/3 over the four solid needs and gives no water.
        if (_type == ItemSubType.chese)
        {
            {
                if (petHunger > 0.9f)
                {
                    petHealt_ache -= UnityEngine.Random.Range(0.01f, 0.05f) * weight / 20f;
                }
                SetPetWeight(0.9f * d_weight);
                petHunger_meat += feed / 3f;
                totalHunger_meat += feed / 3f;

                petHunger_fish += feed / 3f;
                totalHunger_fish += feed / 3f;

                petHunger_vegan += feed / 3f;
                totalHunger_vegan += feed / 3f;

                petHunger_fruit += feed / 3f;
                totalHunger_fruit += feed / 3f;

            }
            if (gv.sound)
            {
                if (FoodCheck(_type, badfood))
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat_fu);
                }
                else
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat);
                }
            }
            if (AchievementLibrary.Instance != null)
            {
                AchievementLibrary.Instance.SetProgress(AchievementType.pet_feed, 1);
            }
        }
        // Sashimi adds 1.2 × feed to each of the four solid needs, which is 0.48 at the default
        // feed of 0.4. It also fills the sweet need and adds sweet happiness.
        if (_type == ItemSubType.sashimi)
        {
            {
                if (petHunger > 0.9f)
                {
                    petHealt_ache -= UnityEngine.Random.Range(0.01f, 0.05f) * weight / 20f;
                }
                SetPetWeight(0.7f * d_weight);
                petHunger_meat += 1.2f * feed;
                totalHunger_meat += 1.2f * feed;

                petHunger_fish += 1.2f * feed;
                totalHunger_fish += 1.2f * feed;

                petHunger_vegan += 1.2f * feed;
                totalHunger_vegan += 1.2f * feed;

                petHunger_fruit += 1.2f * feed;
                totalHunger_fruit += 1.2f * feed;

                petHunger_sweet += feed;
                totalHunger_sweet += feed;

                petHappy_sweet += feed_happy;
                totalHappy_sweet += feed_happy;
            }
            if (gv.sound)
            {
                if (FoodCheck(_type, badfood))
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat_fu);
                }
                else
                {
                    gv.sound_manager.PlayPet(PetSound.pet_eat);
                }
            }
            if (AchievementLibrary.Instance != null)
            {
                AchievementLibrary.Instance.SetProgress(AchievementType.pet_feed, 1);
            }
        }

        // A favourite food adds feed_beaty to beauty and replaces the current bubbles with an
        // approving one. A disliked food costs a further 0.05–0.15 ache and shows a disapproving
        // bubble. An item in both lists counts only as a favourite.
        if (FoodCheck(_type, bestfood))
        {
            petBeaty_food += feed_beaty;
            totalBeaty_food += feed_beaty;

            gv.comics.ResetAllEmo();
            gv.comics.ComicsCreateEmo(ComicsType.emo_ok);

        }
        else
        {
            if (FoodCheck(_type, badfood))
            {
                petHealt_ache -= UnityEngine.Random.Range(0.05f, 0.15f);

                gv.comics.ResetAllEmo();
                gv.comics.ComicsCreateEmo(ComicsType.emo_bad);
            }
            else
            {

            }
        }
    }

    /// <summary>
    /// Applies one game. The mixed game splits game between both happiness needs, and game_bmi
    /// gives a tenth to both. The active game gives full active happiness but drains water by
    /// game_water and each solid need by game_food, and the brain game gives full brain happiness.
    /// Unlike feeding and care, it starts no countdown and plays no sound.
    /// </summary>
    public void PetGame(ItemSubType _type)
    {
        if (_type == ItemSubType.game)
        {
            {
                petHappy_activegame += game / 2f;
                totalHappy_activegame += game / 2f;

                petHappy_braingame += game / 2f;
                totalHappy_braingame += game / 2f;
            }
        }
        if (_type == ItemSubType.game_active)
        {
            {
                petHappy_activegame += game;
                totalHappy_activegame += game;

                // These can go below 0; PetUpdate clamps them to 0 on its next run.
                petHunger_water -= game_water;

                petHunger_meat -= game_food;
                petHunger_fish -= game_food;
                petHunger_vegan -= game_food;
                petHunger_fruit -= game_food;
            }
        }
        if (_type == ItemSubType.game_brain)
        {
            {
                petHappy_braingame += game;
                totalHappy_braingame += game;
            }
        }
        if (_type == ItemSubType.game_bmi)
        {
            {
                petHappy_activegame += game / 10f;
                totalHappy_activegame += game / 10f;

                petHappy_braingame += game / 10f;
                totalHappy_braingame += game / 10f;
            }
        }
    }

    /// <summary>
    /// Applies one care action and starts the care countdown first, whatever the type.
    /// </summary>
    public void PetCare(ItemSubType _type)
    {
        _care_time = care_time;
        // Cleaning raises petClean_popo and then calls gv.garbage.GarbageIni().
        if (_type == ItemSubType.cleaning)
        {
            {
                petClean_popo += clean;
                totalClean_popo += clean;
            }
            if (gv.sound)
            {
                gv.sound_manager.PlayPet(PetSound.pet_clean);
            }

            gv.garbage.GarbageIni();
        }

        // Washing adds wash to cleanliness and only half of wash_beaty to beauty. Hairdressing
        // adds the full wash_beaty to beauty alone.
        if (_type == ItemSubType.wash)
        {
            {
                petClean_wash += wash;
                totalClean_wash += wash;

                petBeaty_wash += wash_beaty / 2f;
                totalBeaty_wash += wash_beaty / 2f;
            }
            if (gv.sound)
            {
                gv.sound_manager.PlayPet(PetSound.pet_wash);
            }
        }
        if (_type == ItemSubType.hairdress)
        {
            {
                petBeaty_wash += wash_beaty;
                totalBeaty_wash += wash_beaty;
            }
        }
        // Therapy on an almost healthy pet (ache above 0.9) first removes 0.2–0.6. So with ache
        // 1.0 and the default therapy_ache of 0.14, the result is 0.54–0.94. At 0.9 or below it
        // only adds 0.14.
        if (_type == ItemSubType.therapy)
        {
            {
                if (petHealt_ache > 0.9f)
                {
                    petHealt_ache -= UnityEngine.Random.Range(0.2f, 0.6f);
                }

                gv.comics.ResetAllEmo();
                gv.comics.ComicsCreateEmo(ComicsType.emo_norm);

                petHealt_ache += therapy_ache;
            }
        }
        // Grand therapy sets the ache value straight to 1, whatever it was.
        if (_type == ItemSubType.grand_therapy)
        {
            {
                gv.comics.ResetAllEmo();
                gv.comics.ComicsCreateEmo(ComicsType.emo_ok);

                petHealt_ache = 1f;
            }
        }
        // Grand beauty triples both wash amounts and plays the egg-break sound.
        if (_type == ItemSubType.grand_beaty)
        {
            gv.comics.ResetAllEmo();
            gv.comics.ComicsCreateEmo(ComicsType.emo_ok);
            if (gv.sound)
            {
                gv.sound_manager.PlayPet(PetSound.pet_egg_break);
            }
            petClean_wash += 3f * wash;
            totalClean_wash += 3f * wash;

            petBeaty_wash += 3f * wash_beaty;
            totalBeaty_wash += 3f * wash_beaty;
        }
    }

    /// <summary>
    /// Credits one removed piece of garbage with clean_tap, then advances tutorial stages 1200 and
    /// 1300. Each check reads the stage as it is after any NextStage call above it.
    /// </summary>
    public void GarbageClear()
    {
        {
            petClean_popo += clean_tap;
            totalClean_popo += clean_tap;
        }
        if (Tutorial_Manager.Instance != null)
        {
            if (Tutorial_Manager.Instance.stage == 1300)
            {
                Tutorial_Manager.Instance.NextStage();
            }

            if (Tutorial_Manager.Instance.stage == 1200)
            {
                Tutorial_Manager.Instance.NextStage();
            }

            if (petClean_popo >= 0.95 && Tutorial_Manager.Instance.stage == 1300)
            {
                Tutorial_Manager.Instance.NextStage();
            }
        }
    }
    

    

    /// <summary>
    /// Adds _w to weight, with a floor for losses that depends on age: 1 for ages 0–2, 10 at age 3,
    /// 20 at age 4 and 40 above 4. Gains are not capped here; PetWeightCheck does that. The result
    /// is rounded to 2 decimals, so a single change under 0.005 leaves a two-decimal weight
    /// unchanged.
    /// </summary>
    public void SetPetWeight(float _w)
    {
        float _weight_in = _w;
        float _norm = 1f;
        if (petAge == 1)
        {
            _norm = 1;
        }
        else if (petAge == 2)
        {
            _norm = 1;
        }
        else if (petAge == 3)
        {
            _norm = 10;
        }
        else if (petAge == 4)
        {
            _norm = 20;
        }
        else if (petAge > 4)
        {
            _norm = 40;
        }

        // A loss never takes weight below the floor, and does nothing if weight is already under
        // it. For example, at age 3, weight 10.5 with _w = -1 has its loss cut to -0.5 and ends at
        // 10.
        if (_weight_in < 0)
        {
            if (weight < _norm)
            {
                _weight_in = 0;
            }
            else if (weight + _weight_in < _norm)
            {
                _weight_in = -1f*(weight - _norm);
            }
        }
            
        weight += _weight_in;
        weight = (float)System.Math.Round(weight, 2);
    }



    /// <summary>
    /// The item type is ignored; placing any item just reapplies the hat crop.
    /// </summary>
    public void PetPutItem(ItemSubType _type)
    {
        PetCrop();
    }

    /// <summary>
    /// Shows or hides the head, the crop layer and the ears on the current form, according to the
    /// hat type reported by gv.scene_items.HatCrop().
    /// </summary>
    public void PetCrop()
    {
        if (petAge != 0)
        {
            if (_current != null)
            {
                PetSpritesClass pS = _current.GetComponent<PetSpritesClass>();
                if (pS != null)
                {
                    SceneItemType _type = gv.scene_items.HatCrop();
                    
                    // While asleep, left and right ear crops are swapped before being applied.
                    if (sleep)
                    {
                        if (_type == SceneItemType.l_ear)
                        {
                            _type = SceneItemType.r_ear;
                        }
                        else if (_type == SceneItemType.r_ear)
                        {
                            _type = SceneItemType.l_ear;
                        }
                    }
                    // none and basic show every part, no_head hides all four, head_croop keeps
                    // only the crop layer, l_ear and r_ear keep one ear, and no_ear hides both
                    // ears. Any other type changes nothing.
                    if (_type == SceneItemType.none)
                    {
                        pS.head_crop_sprite.SetActive(true);
                        pS.head_sprite.SetActive(true);
                        pS.l_ear.SetActive(true);
                        pS.r_ear.SetActive(true);
                    }
                    if (_type == SceneItemType.basic)
                    {

                        pS.head_crop_sprite.SetActive(true);
                        pS.head_sprite.SetActive(true);
                        pS.l_ear.SetActive(true);
                        pS.r_ear.SetActive(true);
                    }
                    if (_type == SceneItemType.no_head)
                    {

                        pS.head_crop_sprite.SetActive(false);
                        pS.head_sprite.SetActive(false);
                        pS.l_ear.SetActive(false);
                        pS.r_ear.SetActive(false);
                    }
                    if (_type == SceneItemType.head_croop)
                    {
                        pS.head_crop_sprite.SetActive(true);
                        pS.head_sprite.SetActive(false);
                        pS.l_ear.SetActive(false);
                        pS.r_ear.SetActive(false);
                    }
                    if (_type == SceneItemType.l_ear)
                    {
                        pS.head_crop_sprite.SetActive(true);
                        pS.head_sprite.SetActive(true);
                        pS.l_ear.SetActive(true);
                        pS.r_ear.SetActive(false);
                    }
                    if (_type == SceneItemType.r_ear)
                    {
                        pS.head_crop_sprite.SetActive(true);
                        pS.head_sprite.SetActive(true);
                        pS.l_ear.SetActive(false);
                        pS.r_ear.SetActive(true);
                    }
                    if (_type == SceneItemType.no_ear)
                    {
                        pS.head_crop_sprite.SetActive(true);
                        pS.head_sprite.SetActive(true);
                        pS.l_ear.SetActive(false);
                        pS.r_ear.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles a tap. It plays the tap animation if the form has one, counts wake-up taps when
    /// asleep, and cracks the egg at age 1.
    /// </summary>
    public void TapOnPet()
    {
        if (_current != null)
        {
            Pet_PetAnimationsController pet_anim = _current.GetComponent<Pet_PetAnimationsController>();
            if (pet_anim != null)
            {
                pet_anim.PAC_Tap();
            }
        }
        if (sleep)
        {
            if (petAge != 1 && petAge != 0)
            {
                // Three taps within one 4-second reset window wake the pet by zeroing
                // _wake_up_time. Update then keeps the pet awake for another wake_up_time seconds.
                // Each waking tap takes wakeup_unhappy from both game happiness needs.
                _wake_up_tap++;
                if (_wake_up_tap >= wake_up_tap)
                {
                    _wake_up_time = 0;
                    petHappy_activegame -= wakeup_unhappy;
                    petHappy_braingame -= wakeup_unhappy;
                    if (gv.sound)
                    {
                        gv.sound_manager.PlayPet(PetSound.pet_wake_up);
                    }
                }
            }
        }
        if (petAge == 1)
        {
            if (_current != null)
            {
                Pet_EggController pet_egg = _current.GetComponent<Pet_EggController>();
                if (pet_egg != null)
                {
                    // The tap that finds the controller's count above 3 hatches the egg: age
                    // becomes 2, tutorial stage 200 advances, and the game is saved. Earlier taps
                    // only raise the count and play the tap animation and sound. The next PetCheck
                    // swaps the egg for the small form.
                    if (pet_egg.tap > 3)
                    {
                        petAge = 2;
                        if (gv.sound)
                        {
                            gv.sound_manager.PlayPet(PetSound.pet_egg_break);
                        }

                        if (Tutorial_Manager.Instance != null)
                        {
                            if (Tutorial_Manager.Instance.stage == 200)
                            {
                                Tutorial_Manager.Instance.NextStage();
                            }
                        }
                        gv.manager.SaveGame();
                    }
                    else
                    {
                        pet_egg.tap++;
                        pet_egg.AnimToTap();
                        if (gv.sound)
                        {
                            gv.sound_manager.PlayPet(PetSound.pet_egg_tap);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the PetSpriteCollection whose type matches petType to instantiate four awake forms,
    /// four sleeping forms and the grave under this transform. It then names them, gathers their
    /// sprites for tinting, and shows the right one via PetCheck.
    /// </summary>
    public void CreateSprites()
    {
        GameObject _egg_temp = null;
        GameObject _small_temp = null;
        GameObject _teen_temp = null;
        GameObject _big_temp = null;

        GameObject _egg_sleep_temp = null;
        GameObject _small_sleep_temp = null;
        GameObject _teen_sleep_temp = null;
        GameObject _big_sleep_temp = null;


        // If several collections match, the last one wins.
        foreach (PetSpriteCollection p in collections)
        {
            if (petType == (int)p.type)
            {
                _egg_temp = p.egg;
                // The sleeping egg uses the same egg prefab as the awake egg.
                _egg_sleep_temp = p.egg;

                _small_temp = p.small;
                _teen_temp = p.teen;
                _big_temp = p.big;

                _small_sleep_temp = p.small_sleep;
                _teen_sleep_temp = p.teen_sleep;
                _big_sleep_temp = p.big_sleep;
            }
        }

        // All eight prefabs must be found. Otherwise nothing is created, the form fields keep
        // their old values, and only a warning is logged.
        if (_egg_temp != null && _small_temp != null && _teen_temp != null && _big_temp != null && _egg_sleep_temp != null && _small_sleep_temp != null && _teen_sleep_temp != null && _big_sleep_temp != null)
        {
            petEgg = GameObject.Instantiate(_egg_temp, mTrans.position, mTrans.rotation);
            petSmall = GameObject.Instantiate(_small_temp, mTrans.position, mTrans.rotation);
            petMedium = GameObject.Instantiate(_teen_temp, mTrans.position, mTrans.rotation);
            petBig = GameObject.Instantiate(_big_temp, mTrans.position, mTrans.rotation);

            petEgg_sleep = GameObject.Instantiate(_egg_sleep_temp, mTrans.position, mTrans.rotation);
            petSmall_sleep = GameObject.Instantiate(_small_sleep_temp, mTrans.position, mTrans.rotation);
            petMedium_sleep = GameObject.Instantiate(_teen_sleep_temp, mTrans.position, mTrans.rotation);
            petBig_sleep = GameObject.Instantiate(_big_sleep_temp, mTrans.position, mTrans.rotation);

            // The grave comes from petDead_obj and is not part of the null check above.
            petDead = GameObject.Instantiate(petDead_obj, mTrans.position, mTrans.rotation);

            petEgg.transform.parent = mTrans;
            petSmall.transform.parent = mTrans;
            petMedium.transform.parent = mTrans;
            petBig.transform.parent = mTrans;

            petEgg_sleep.transform.parent = mTrans;
            petSmall_sleep.transform.parent = mTrans;
            petMedium_sleep.transform.parent = mTrans;
            petBig_sleep.transform.parent = mTrans;

            petDead.transform.parent = mTrans;

            petEgg.transform.name = "egg";
            petSmall.transform.name = "pet_small";
            petMedium.transform.name = "pet_medium";
            petBig.transform.name = "pet_big";

            petEgg_sleep.transform.name = "egg_sleep";
            petSmall_sleep.transform.name = "pet_small_sleep";
            petMedium_sleep.transform.name = "pet_medium_sleep";
            petBig_sleep.transform.name = "pet_big_sleep";

            petDead.transform.name = "pet_grave";

            // Appended, not replaced; CreateNewPet gives sprites a fresh list before rebuilding.
            sprites.AddRange(petEgg.GetComponentsInChildren<tk2dSprite>());
            sprites.AddRange(petSmall.GetComponentsInChildren<tk2dSprite>());
            sprites.AddRange(petMedium.GetComponentsInChildren<tk2dSprite>());
            sprites.AddRange(petBig.GetComponentsInChildren<tk2dSprite>());

            sprites.AddRange(petEgg_sleep.GetComponentsInChildren<tk2dSprite>());
            sprites.AddRange(petSmall_sleep.GetComponentsInChildren<tk2dSprite>());
            sprites.AddRange(petMedium_sleep.GetComponentsInChildren<tk2dSprite>());
            sprites.AddRange(petBig_sleep.GetComponentsInChildren<tk2dSprite>());

            sprites.AddRange(petDead.GetComponentsInChildren<tk2dSprite>());

            PetCheck();
        }
        else
        {
            Debug.LogWarning("Don't find pet prefabs");
        }
    }

    /// <summary>
    /// Only sets the flag. Update then shows the grave and stops the simulation.
    /// </summary>
    public void PetDead()
    {
        dead = true;
    }

    /// <summary>
    /// Only clears the flag; the stats stay as they were.
    /// </summary>
    public void PetRevive()
    {
        dead = false;
    }

    /// <summary>
    /// Replaces the pet with a fresh egg of type _newpet. It resets stats and totals, rebuilds the
    /// food lists, destroys and recreates the form objects, and picks a random name.
    /// </summary>
    public void CreateNewPet(int _newpet)
    {
        gv.comics.ResetAllEmo();
        dead = false;
        petName = string.Empty;
        petType = _newpet;
        petAge = 1;
        weight = 0.0f;
        petLifeTime = 0f;
        _petLifeTime = 0f;

        // Cleared before refilling so the preferences of the previous pet do not accumulate.
        bestfood.Clear();
        badfood.Clear();

        bestfood.AddRange(PetMath.BestFood(this));
        badfood.AddRange(PetMath.BadFood(this));

        // Default starting needs for a new egg.
        petHealt_ache = 1f;
        petHunger_water = 0.8f;
        petHunger_meat = 0.5f;
        petHunger_fish = 0.5f;
        petHunger_vegan = 0.5f;
        petHunger_fruit = 0.5f;
        petHunger_sweet = 1f;

        petHappy_activegame = 0.8f;
        petHappy_braingame = 0.8f;
        petHappy_sweet = 0.8f;

        petClean_wash = 1f;
        petClean_popo = 1f;

        petBeaty_wash = 1f;
        petBeaty_food = 1f;

        // Aggregates computed from the defaults just assigned.
        petHealt = PetMath.Healt(this);
        petHunger = PetMath.Hunger(this);
        petHappy = PetMath.Happy(this);
        petBeaty = PetMath.Beaty(this);

        totalHunger_water = 0;
        totalHunger_meat = 0;
        totalHunger_fish = 0;
        totalHunger_vegan = 0;
        totalHunger_fruit = 0;
        totalHunger_sweet = 0;

        totalHappy_activegame = 0;
        totalHappy_braingame = 0;
        totalHappy_sweet = 0;

        totalClean_wash = 0;
        totalClean_popo = 0;

        totalBeaty_wash = 0;
        totalBeaty_food = 0;

        // Only the first pet on this device, while PlayerPrefs key pet_state is still 0, starts
        // with lower needs, and the key is then set to 1. The aggregates above were computed
        // before this override. They stay unchanged until PetUpdate runs, which only happens from
        // age 2.
        int pet_state = PlayerPrefs.GetInt("pet_state", 0);
        if (pet_state == 0)
        {
            petHunger_water = 0.8f;
            petHunger_meat = 0.5f;
            petHunger_fish = 0.5f;
            petHunger_vegan = 0.5f;
            petHunger_fruit = 0.5f;
            petHunger_sweet = 0.8f;
            petClean_wash = 0.5f;
            petClean_popo = 0.8f;
            petBeaty_wash = 0.5f;
            PlayerPrefs.SetInt("pet_state", 1);
        }

        // Scene items are sent home before the old form objects they may sit on are destroyed.
        gv.scene_items.ReturnToHome();

        // Children are collected first and then destroyed. Unity's Destroy takes effect at the end
        // of the frame.
        List<GameObject> allChildren = new List<GameObject>();

        foreach (Transform child in mTrans)
        {
            allChildren.Add(child.gameObject);
        }
        allChildren.ForEach(child => Destroy(child));

        petEgg = null;
        petSmall = null;
        petMedium = null;
        petBig = null;

        petEgg_sleep = null;
        petSmall_sleep = null;
        petMedium_sleep = null;
        petBig_sleep = null;

        _current = null;

        // Fresh empty lists. CreateSprites refills sprites, but nothing in this method refills
        // emotions or dirtys.
        emotions = new List<GameObject>();
        dirtys = new List<GameObject>();
        sprites = new List<tk2dSprite>();

        // Rebuilds the form objects for the new type and shows the egg.
        CreateSprites();

        // petName was cleared above, so a name is always picked.
        if (petName == string.Empty)
        {
            List<string> list = new List<string>();
            list.AddRange(petNames);

            if (_newpet == 1)
            {

            }
            if (_newpet == 2)
            {
                list.AddRange(foxNames);
            }
            if (_newpet == 3)
            {
                list.AddRange(kittenNames);
            }
            if (_newpet == 4)
            {
                list.AddRange(rabbitNames);
            }
            if (_newpet == 5)
            {
                list.AddRange(lemurNames);
            }
            if (_newpet == 6)
            {
                list.AddRange(doggyNames);
            }
            if (_newpet == 7)
            {
                list.AddRange(piggyNames);
            }
            // Random.Range(0, Count) can pick any entry. With an empty combined list it returns 0,
            // and the lookup throws ArgumentOutOfRangeException.
            int i = UnityEngine.Random.Range(0, list.Count);
            petName = list[i];
        }

        string pet = string.Empty;
        if (_newpet == 0)
        {
            pet = "none";
        }
        if (_newpet == 1)
        {
            pet = "nom";
        }
        if (_newpet == 2)
        {
            pet = "fox";
        }
        if (_newpet == 3)
        {
            pet = "kitten";
        }
        if (_newpet == 4)
        {
            pet = "rabbit";
        }
        if (_newpet == 5)
        {
            pet = "lemur";
        }
        if (_newpet == 6)
        {
            pet = "husky";
        }
        if (_newpet == 7)
        {
            pet = "piggy";
        }

        // While it is raining, sets gv.rain_time to three seconds past the current Unix time.
        if (gv.rain)
        {
            gv.rain_time = (int)gv.currentTimeUnix + 3;
        }
    }

    /// <summary>
    /// Returns whether _item appears anywhere in _list, scanning the whole list. An empty list
    /// gives false, and duplicates make no difference.
    /// </summary>
    bool FoodCheck(ItemSubType _item, List<ItemSubType> _list)
    {
        bool result = false;
        foreach (ItemSubType i in _list)
        {
            if (i == _item)
            {
                result = true;
            }
        }
        return result;
    }
}
