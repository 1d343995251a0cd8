/*
 * A GUI screen that only calls the base Init in Awake to fetch the StateManager.
 */
using UnityEngine;


public class CharacterSelectScreen : GenericGuiScreen 
{
    private FightManager fightManager; 
    
	void Start () 
    {
	
	}

    void Awake()
    {
        Init();
    }
    void Update () 
    {
	    
	}
}
