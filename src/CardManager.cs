/*
 * A singleton that is found in the scene or created on first access and kept across scene loads.
 * Its card queries forward to the player object and return 0 or null while there is no player, and
 * the formation setters report false.
 */
using UnityEngine;

public class CardManager : MonoBehaviour
{
    private static CardManager _instance = null;
    /// <summary>
    /// The first access searches the scene for an existing CardManager, creates a GameObject
    /// carrying one if none is found, and calls init once on the result.
    /// </summary>
    public static CardManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(CardManager)) as CardManager;            

                if (_instance == null)
                {
                    GameObject gameObject = new GameObject("CardManager");
                    _instance = gameObject.AddComponent(typeof(CardManager)) as CardManager;
                }

                if (_instance)
                {
                    _instance.init();
                }
            }

            return _instance;
        }
    }

    private Player player = null;
    private Enemy enemy = null;

    void init()
    {
        ;
    }

    public void initTeaminformation()
    {
    }

    public void initBattle()
    {
    }

    public void savePlayerData()
    {
    }

    public FormationType getFormationType()
    {
        // Returns a fixed FormationType.f433 regardless of player data.
        return FormationType.f433;
    }

    public int getUserCardCount()
    {
        if (player != null)
            return player.m_CardList.Count;

        return 0;
    }

    public Card getUserCard(int idx)
    {
        if (player != null)
            return player.GetCard(idx);

        return null;
    }

    public Card getFormationCard(int line, int n)
    {
        // The line index is cast directly to eBATTLEPLAY_POSITION, so callers must pass a value of
        // that enum.
        if (player != null)
            return player.GetFormationCard((eBATTLEPLAY_POSITION)line, n);

        return null;
    }

    public int getFormationCardCount(int line)
    {
        if (player != null)
            return player.GetFormationCardCont((eBATTLEPLAY_POSITION)line);

        return 0;
    }

    void OnApplicationQuit()
    {
        // Drops the cached reference, so the next access to instance searches or creates again.
        _instance = null;
    }

    void Awake()
    {
        // Keeps this object alive across scene loads, so the cached instance remains valid.
        DontDestroyOnLoad(this);
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool isFormationSetCard(int formationIdx)
    {
        return false;
    }

    public bool setFormationCard(int formationIdx, int cardIdx)
    {
        return false;
    }

    public void unFormationCard(Card card, int formationIdx)
    {
    }

    public Card getAceCard()
    {
        if (player != null)
            return player.GetAceCard();

        return null;
    }

    public Player getPlayer()
    {
        return player;
    }

    public Enemy getEnemy()
    {
        return enemy;
    }
}
