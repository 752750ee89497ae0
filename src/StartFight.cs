/*
 * Turns a trigger into a fight start: at Start it resolves foesNames through FoeManager, and while
 * the player stays inside holding validate, it passes that list to FightManager and calls
 * SceneChanger.Fight.
 */
using UnityEngine;

using System.Collections.Generic;

public class StartFight : MonoBehaviour
{
    public List<string> foesNames;

    private List<Foe> foes = new List<Foe>();

    // Start is called before the first frame update
    void Start()
    {
        foreach (string name in foesNames)
        {
            // The dictionary indexer throws on any name that is not an exact, case-sensitive key.
            foes.Add(FoeManager.foes[name]);
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        GameObject collisionObject = collision.gameObject;

        if (collisionObject.GetComponent<Movements>() != null)
        {
            if (Input.GetKey(Controls.validate))
            {
                LoadFightScene();
            }
        }
    }

    public void LoadFightScene()
    {
        FightManager.foes = foes;
        SceneChanger.Fight();
    }
}
