/*
 * Defines unit stats as overridable properties with neutral defaults: 0 for atk, speed, weaponType
 * and comboHitNum; 1 for hp, maxHp and goroLv; 1.0 multipliers; RarityConst.C; and
 * ElementConst.None. Subclasses override only the properties they need.
 */
using UnityEngine;

public class UnitBase : MonoBehaviour
{
    public const float ATK_PLUS_PER_DEFAULT = 1.0f;
    public const float BARRIER_PER_DEFAULT = 1.0f;
        
    public virtual int atk { get { return 0; } }
    public virtual int hp { get { return 1; } }
    public virtual int maxHp { get { return 1; } }
    public virtual int speed { get { return 0; } }

    public virtual float atkPlusPer { get { return ATK_PLUS_PER_DEFAULT; } }
    public virtual float barrierPer { get { return BARRIER_PER_DEFAULT; } }

    public virtual RarityConst rarity { get { return RarityConst.C; } }
    public virtual ElementConst element { get { return ElementConst.None; } }

    public virtual int weaponType { get { return 0; } }  
    public virtual int goroLv { get { return 1; } }   
    public virtual int comboHitNum { get { return 0; } }
    
    void Start () {}
	
    void Update () {}
}
