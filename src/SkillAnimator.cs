/*
 * Plays one skill animation prefab and makes the caller wait until it has finished.
 */
using System.Collections;
using System.Collections.Generic;
using System.Transactions;
using UnityEngine;

public class SkillAnimator : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public IEnumerator AnimateSkill((string skillName, string user) data)
    {
        string skillName = data.skillName;
        string user = data.user;
        // The path depends on both user and skill, e.g. Sprites/Animations/Skills/Kabuto/Knife
        // throw/Knife throw_0; a missing asset makes Load return null and Instantiate throw.
        GameObject skillAnimation = Instantiate(Resources.Load<GameObject>("Sprites/Animations/Skills/"+user+"/"+skillName+"/"+skillName+"_0"), new Vector3(0, -0.255f, 0), Quaternion.identity);
        skillAnimation.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        // The length of the layer 0 state at spawn time is used both to destroy the object and to
        // wait.
        var animationLength = skillAnimation.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).length; 
        Destroy(skillAnimation, animationLength);
        yield return new WaitForSeconds(animationLength);
    }
}
