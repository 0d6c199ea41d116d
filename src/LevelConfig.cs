/*
 * Holds the game's roster data: four levels of twelve Character entries each, stored in a
 * Hashtable keyed by level name, and a fixed array of twenty Bird entries. Start fills both. After
 * that, refreshAvailableCharacters re-checks the current level's characters against a score and
 * fires achievement callbacks, and refreshAvailableBirds re-checks every bird and reports how
 * large the flock is. getBirdWithID turns a bird's state into one of the birdReturn codes and
 * rebuilds the birds if a slot is empty. The current level comes from StateManager.levelName and
 * StateManager.level, and scores come from GameService, so those must be set before a refresh.
 */
using UnityEngine;
using System.Collections;

public class LevelConfig : MonoBehaviour
{
    /// <summary>
    /// Result codes of getBirdWithID; ERROR is returned only for an ID outside the birds array.
    /// </summary>
    public enum birdReturn
    {
        AVAILABLE = 0,
        LOCKED = 1,
        ERROR = 2,
        SELECTED = 3
    }

    /// <summary>
    /// Count of characters in the current level found available by the last
    /// refreshAvailableCharacters call; it is reset to 0 at the start of each call that finds the
    /// level.
    /// </summary>
    public int availableNumber;
    /// <summary>
    /// Guards LowerUnlockPoints so the division by ten happens at most once per instance.
    /// </summary>
    private bool firedOnce;

    /// <summary>
    /// Maps level name strings to Character arrays of length 12; values come back as object and
    /// must be cast to Character[] when read.
    /// </summary>
    public Hashtable levels = new Hashtable();

    /// <summary>
    /// Fixed at twenty slots, indices 0 to 19, all of which createBirds fills.
    /// </summary>
    public Bird[] birds = new Bird[20];

    private void Start()
    {
        // Levels are built before birds. createLevels adds keys with Hashtable.Add, which throws
        // on a key already present, so it must not run twice on the same instance.
        createLevels();
        createBirds();
    }

    /// <summary>
    /// Checks every character of every level against a score of 0, in the Hashtable's own unordered
    /// enumeration.
    /// </summary>
    private void FirstRefreshOfAllCharacters()
    {
        var enumerator = levels.GetEnumerator();
        while (enumerator.MoveNext())
        {
            DictionaryEntry current = (DictionaryEntry)enumerator.Current;
            foreach (Character c in (Character[])current.Value)
                c.CheckAvailability(0);
        }
    }

    public void refreshAvailableCharacters(object sender)
    {
        // A level name that is not a key gives null from the Hashtable indexer, and the method
        // then leaves availableNumber at its previous value.
        Character[] charHash = (Character[])levels[StateManager.levelName];
        if (charHash != null)
        {
            availableNumber = 0;
            for (int i = 0; i < charHash.GetLength(0); i++)
            {                
                if (StateManager.state == StateManager.States.Play)
                {
                    //If the state is RUNNING then the player is playing a level and the current score should become the high score of the level if the it is bigger than the current highscore                   
                    charHash[i].CheckAvailability(GameService.scoreCurrent > GameService.highScoreCurrentLevel ? GameService.scoreCurrent : GameService.highScoreCurrentLevel);
                }
                else
                {
                    //If the current state is not running then the player is not playing a level
                    //So the CHARACTER AVAILABILITY is checked against the highscore of the level not the current score
                    charHash[i].CheckAvailability(GameService.highScoreCurrentLevel);
                }

                // Every value below CLOSED counts as available here.
                if (charHash[i].available < Character.Availiables.CLOSED)
                {
                    availableNumber++;

                    // These checks read the fixed indices 2 and 4 of the current level rather than
                    // element i, and only when StateManager.level is 0. They run again for every
                    // available character, so the callbacks can be reached several times in one
                    // refresh.
                    if (charHash[2].available == Character.Availiables.LOCKABLE && StateManager.level == 0) Achievements.instance.OnAlienEncounter();
                    if (charHash[4].available == Character.Availiables.LOCKABLE && StateManager.level == 0) Achievements.instance.OnUfoSeeker();

                    // Runs once per available character and re-reads the same last element each
                    // time.
                    CheckIfAllUnlocked();
                }
            }
        }
    }

    /// <summary>
    /// Reports the explorer achievement for StateManager.level 0 to 3 when the last entry of the
    /// current level's array is LOCKABLE; any other level number reports nothing.
    /// </summary>
    private void CheckIfAllUnlocked()
    {
        Character[] charHash = (Character[])levels[StateManager.levelName];
        //Last element
        if (charHash[charHash.GetLength(0) - 1].available == Character.Availiables.LOCKABLE) {
            if (StateManager.level == 0) Achievements.instance.OnCityExplorer();
            if (StateManager.level == 1) Achievements.instance.OnMexicoExplorer();
            if (StateManager.level == 2) Achievements.instance.OnAsiaExplorer();
            if (StateManager.level == 3) Achievements.instance.OnArcticExplorer();
        } 
    }

    public void refreshAvailableBirds()
    {

        // unlocked starts at -1, so it ends one below the number of birds whose available is 0.
        // With 11 such birds it reaches 10 and OnFlock gets 10 / 10 = 1, while 10 birds give 9 /
        // 10 = 0 by integer division.
        int unlocked = -1;
        for (int i = 0; i < birds.GetLength(0); i++)
        {
            // Every slot must be non-null here, and CheckAvailability runs before available is
            // read.
            birds[i].CheckAvailability();
            if (birds[i].available == 0) unlocked++;
        }

        Achievements.instance.OnFlock(unlocked / 10);

        // When the bird at index 1 reaches state 0, this reports OnNextBird and unlocks the next
        // bird slot if the first slot is still locked. It runs on every refresh while that holds.
        if (birds[1].available == 0)
        {
            Achievements.instance.OnNextBird();
            if (StaticVariables.instance.maintainBirdSlots.IsFirstSlotLocked())
                StaticVariables.instance.maintainBirdSlots.UnlockNextLockedSlot();
        }
           
    }

    /// <summary>
    /// Returns a status code and hands back the bird through the out parameter. The bird is set for
    /// AVAILABLE, SELECTED and LOCKED, and is null only with ERROR.
    /// </summary>
    public birdReturn getBirdWithID(int birdID, out Bird _bird)
    {
        if (birds == null)
        {
            createBirds();
            refreshAvailableBirds();
        }

        // IDs 0 to 19 are accepted; any other value falls through to ERROR with _bird set to null.
        if ((birdID < birds.Length) && (birdID >= 0))
        {
            // A single empty slot rebuilds the whole array, so every Bird object is replaced by a
            // new one.
            if (birds[birdID] == null)
            {
                createBirds();
            }
            birds[birdID].CheckAvailability();

            // An available value of 2 gives LOCKED. Any other value goes on to
            // IsBirdAvailableToSelect, where true gives AVAILABLE and false gives SELECTED.
            if (birds[birdID].available != 2)
            {
                _bird = birds[birdID];
                
                return _bird.IsBirdAvailableToSelect() == true ? birdReturn.AVAILABLE : birdReturn.SELECTED;
            } else
            {
                _bird = birds[birdID];
                return birdReturn.LOCKED;
            }
        }

        _bird = null;
        return birdReturn.ERROR;
    }

    /// <summary>
    /// NB! MAX 19 BIRDS AT THE MOMENT
    /// </summary>
    public void createBirds()
    {
        // Each call replaces all twenty entries with new Bird objects, so state held in the
        // earlier objects is not carried over. Slot 0 is the only one built with 0 as both its
        // fourth and fifth arguments; the rest pass 2 as the fourth.
        birds[0] = new Bird("mainBird", "Killer Kaka-doo", "Earth's last line of defense and the first to doo doo something about the  aliens.", 0, 0);
        birds[1] = new Bird("birdRed", "Torpedo Trogon", "Hard to stop, but doesn't really look where he's going.", 2, 300);
        birds[2] = new Bird("birdViolet", "Disco Dove", "Defending the clubbing lifestyle she loves.", 2, 1000);
        birds[3] = new Bird("birdCyan", "Bunting Bomber", "Locked and loaded. Now to drop the charges with precission!", 2, 3000);

        birds[4] = new Bird("birdCape", "Swift Poopsalot", "Why would you joust aliens as a commoner when you can poop like a sir?", 2, 10000);
        birds[5] = new Bird("birdWhite", "Murrelet Mime", "He doesn't talk much, but then again - he's not here to talk.", 2, 30000);
        birds[6] = new Bird("birdLenon", "Rockin' Ruff", "Famous for playing guitar solos with his beak.", 2, 50000);
        birds[7] = new Bird("birdGay", "DJ Cool-Jay", "The bass won't be the only thing he'll be dropping, today!", 2, 100000);

        birds[8] = new Bird("birdPirate", "Captain J. Sparrow", "Finally has someone to blame for the rum being always gone: the aliens!", 2, 200000);
        birds[9] = new Bird("birdZombie", "Spooky Cuckoo", "Cuckoo for brains and a little stiff, but at least he's open-minded.", 2, -1);
        birds[10] = new Bird("birdLolith", "Grosbeak Goldie", "Oh you bet girls poop too. Even more so if it's in a good cause!", 2, -1);
        birds[11] = new Bird("birdAbaddon", "Hellspawn Hawk", "The devil you know is much better than a tottaly alien threat, right?", 2, -1);

        birds[12] = new Bird("birdSiksika", "War-paint Warbler", "Chosen by the bird tribes of the Atlantic Isles  to defend the world.", 2, 300000);
        birds[13] = new Bird("birdFelipe", "Pewee de Janeiro", "Takes his samba seriously. No stinky aliens will rain on his parade!", 2, 500000);
        birds[14] = new Bird("birdRambo", "Major Eggspendable ", "When a driven, sly bird like him finally snaps, things get rocky for the enemy.", 2, -1);
        birds[15] = new Bird("birdWapun", "Saberbeak Tiger", "A savage beast summoned from a different time. Raaaawrrr!", 2, 1000000);

        birds[16] = new Bird("birdBat", "Bat-Budgie", "Asking every robin if they want to team up and fight crime.", 2, -1);
        birds[17] = new Bird("birdPhoenix", "Phoenix Right", "You say that the ever-flaming bird is just a myth? Your objection is invalid.", 2, -1);
        birds[18] = new Bird("birdRobo", "7-11 the Mockingborg", "This unit is ready for action. Aliens will be defecated on. Resistance is futile.", 2, -1);
        birds[19] = new Bird("birdSkull", "Skeletal Shrike", "As if a regular shrike wasn't scary enough. Aliens beware!", 2, -1);
        }

    public void createLevels()
    {
        // A new twelve-element array is made for each level before Add, so each key owns its own
        // array. Reusing one array would make all keys point at the same characters.
        Character[] charHash = new Character[12];

        //Level 01!
        float plus = 1.0f;
        // plus and levelPlus are 1, so multiplying or dividing by them leaves values unchanged.
        // plus2 scales the last argument: 4.2f * 2.30f gives about 9.66 for policeman. In every
        // level, entries with true as the first argument use plus2 and entries with false use
        // plus.
        float plus2 = 2.30f;
        int levelPlus = 1;
        charHash[0] = new Character(false, 0, "alienGreen", 0 * levelPlus, "He escaped and he's gorn-a eat some humans!", 5.0f * plus);
        charHash[1] = new Character(true, 0, "policeman", 0 * levelPlus, "Do NOT mess with/on the law!", 4.2f * plus2);
        charHash[2] = new Character(false, 0, "alienViolet", 15 * levelPlus, "You let him run loose with all these pointy spikes!", 6.5f * plus);
        charHash[3] = new Character(true, 0, "fireman", 25 * levelPlus, "Mamma mia! You hit a fireman on duty!", 4.3f * plus2);
        charHash[4] = new Character(false, 1, "ufoViolet", 40 * levelPlus, "It's harder to hit them, when they're moving fast, right?", 6.5f * plus);
        charHash[5] = new Character(true, 1, "parachuter", 60 * levelPlus, "Parapooper. How do you like that?", 4.2f * plus2);
        charHash[6] = new Character(false, 0, "alienRed", 80 * levelPlus, "He ran away, someone's gonna get burned.", 6.9f * plus);
        charHash[7] = new Character(true, 0, "friendSoldier", 100 * levelPlus, "Meeeedic! We have a private down!", 4.4f * plus2);
        charHash[8] = new Character(true, 1, "friendFlyHelicopter", 120 * levelPlus, "Confirmed news! Messy windshields lead to crashes.", 6f * plus2);
        charHash[9] = new Character(false, 1, "ufoGreen", 140 * levelPlus, "He swooped right by you!", 7.2f * plus);
        charHash[10] = new Character(true, 1, "friendFlyPilot", 160 * levelPlus, "So, you don't feel like sharing the sky?", 5.5f * plus2);
        charHash[11] = new Character(false, 1, "ufoRed", 250 * levelPlus, "A sizzling-hot Plazmaton escapes your aim!", 7.7f * plus);
        // These key strings must match the StateManager.levelName values for
        // refreshAvailableCharacters to find them.
        levels.Add("Level01City", charHash);

        //Level 02!
        charHash = new Character[12];
        charHash[0] = new Character(false, 0, "alienPink", 0, "Now he's on his way to a nearby playschool.", 4f * plus);
        charHash[1] = new Character(true, 0, "friendCowboy", 0, "This is no country for dirty men.", 4.50f * plus2);
        charHash[2] = new Character(false, 0, "alienYellow", 15 * levelPlus, "He was able to cheese it!", 4.2f * plus);
        charHash[3] = new Character(true, 0, "friendTeacher", 25 * levelPlus, "Did you suspect he conspires with the aliens?", 3.4f * plus2);
        charHash[4] = new Character(false, 1, "ufoPink", 40 * levelPlus, "Who, if not you, will protect the children!?", 5f * plus);
        charHash[5] = new Character(true, 1, "friendFlyRocketMan", 60 * levelPlus, "Why would you do that? He was on your side!", 6f * plus2);
        charHash[6] = new Character(false, 0, "alienRed2", 80 * levelPlus, "You let this menace run loose!", 4.8f * plus);
        charHash[7] = new Character(true, 0, "friendGrandmother", 100 * levelPlus, "Respect the elderly, por favor!", 2.8f * plus2);
        charHash[8] = new Character(true, 1, "friendFlyCarpet", 130 * levelPlus, "Awww... that's going to leave a nasty stain.", 5.5f * plus2);
        charHash[9] = new Character(false, 1, "ufoRed2", 160 * levelPlus, "You have failed this city.", 5.8f * plus);
        charHash[10] = new Character(true, 1, "friendFlyBaloon", 200 * levelPlus, "He just learned good jurnalism can be messy.", 4.5f * plus2);
        charHash[11] = new Character(false, 1, "ufoYellow", 300 * levelPlus, "You had him on a plate, and you let him go.", 6.5f * plus);
        levels.Add("Level02Mexico", charHash);

        //Level 03!
        charHash = new Character[12];
        charHash[0] = new Character(false, 0, "alienPelzacz", 0, "And he seemed like such an easy target!", 2.4f * plus);
        charHash[1] = new Character(true, 0, "friendSumo", 0, "If only aliens were such easy targets too...", 3.50f * plus2);
        charHash[2] = new Character(false, 0, "alienBrown", 20 * levelPlus, "Your aim must be off, you missed him!", 4f * plus);
        charHash[3] = new Character(true, 0, "friendNurse", 30 * levelPlus, "Nope, she's not into THAT kind of fun.", 4.2f * plus2);
        charHash[4] = new Character(false, 1, "ufoPelzacz", 40 * levelPlus, "Don't tell me he was too fast for you!", 5f * plus);
        charHash[5] = new Character(true, 1, "friendFlyBaloonGirl", 60 * levelPlus, "See if she has any candy you can steel too, you monster!", 4.4f * plus2);
        charHash[6] = new Character(false, 0, "alienMaroon", 80 * levelPlus, "Did you NOT see him?", 4.8f * plus);
        charHash[7] = new Character(true, 0, "friendPostman", 100 * levelPlus, "This is exactly why postmen just snap sometimes!", 5.2f * plus2);
        charHash[8] = new Character(true, 1, "friendFlyHangGlider", 130 * levelPlus, "Sploooooooosh!", 5.5f * plus2);
        charHash[9] = new Character(false, 1, "ufoMaroon", 200 * levelPlus, "Warn everyone! There's a sharknador coming!", 7f * plus);
        charHash[10] = new Character(true, 1, "friendFlyKimono", 240 * levelPlus, "Way to bust a girls dream, man!", 2.5f * plus2);
        charHash[11] = new Character(false, 1, "ufoBrown", 300 * levelPlus, "Don't let any alien go - no matter how puny he looks.", 7.5f * plus);
        levels.Add("Level03Asia", charHash);


        //Level 04!
        charHash = new Character[12];
        charHash[0] = new Character(false, 0, "alienBlue", 0, "The war machine keeps turning.", 7.5f * plus);
        charHash[1] = new Character(true, 0, "friendEskimo", 0, "You've made one explorer's journey even more tiresome.", 4.5f * plus2);
        // This level divides by levelPlus instead of multiplying; with levelPlus at 1 the integer
        // results are the same, so 20 stays 20.
        charHash[2] = new Character(false, 0, "alienWhite", 20 / levelPlus, "Aaa-choo! He escaped to sneeze on someone.", 5f * plus);
        charHash[3] = new Character(true, 0, "friendColdGramma", 35 / levelPlus, "Nadia's fur-coat is ruined! Ruined!", 4f * plus2);
        charHash[4] = new Character(false, 1, "ufoBlue", 50 / levelPlus, "One escaped. One is enough.", 5.5f * plus);
        charHash[5] = new Character(true, 1, "friendSkier", 80 / levelPlus, "Just when he was about to break the world record!", 5f * plus2);
        charHash[6] = new Character(false, 0, "alienBlack", 110 / levelPlus, "He might hurt someone now, and feel guilty!", 3.5f * plus);
        charHash[7] = new Character(true, 0, "friendSnowman", 140 / levelPlus, "He's lost, he's cold, and now he's also messy.", 5.2f * plus2);
        charHash[8] = new Character(true, 1, "friendWings", 190 / levelPlus, "Maybe that'll teach him to take his pills.", 6.5f * plus2);
        charHash[9] = new Character(false, 1, "ufoWhite", 210 / levelPlus, "He's off to spread doom and disease!", 5.6f * plus);
        charHash[10] = new Character(true, 1, "friendIkar", 250 / levelPlus, "You couldn't resist? Could you, you devil!", 7f * plus2);
        charHash[11] = new Character(false, 1, "ufoBlack", 290 / levelPlus, "What if he accidentaly hits a plane because you failed?", 7.8f * plus);
        levels.Add("Level04Arctic", charHash);
    }

    public void LowerUnlockPoints()
    {
        // Later calls return at once, so the points are never divided twice by the same instance.
        if (firedOnce) return;
        firedOnce = true;

        // Every character of every level gets limitPoints divided by ten and floored, so 25
        // becomes 2, 15 becomes 1 and 0 stays 0.
        foreach (var level in levels.Values) {
            foreach (Character c in (Character[])level)
                c.limitPoints = Mathf.FloorToInt(c.limitPoints / 10);
        }
    }
}
