/// <summary>
/// Plain data record for one card's detail screen, with fields grouped by the page that shows them:
/// list, status, profile and ability. Ids, element, rarity and the evolution step count are typed
/// values. Every other field, including levels, experience and stat numbers, is stored as a string,
/// so any arithmetic on them needs parsing first.
/// </summary>
public class CardDetailData
{

    // List page

    public int user_cat_id;

    public int cat_id;

    public int chara_id;

    public ElementConst element;

    public RarityConst cat_rarity;

    public string cat_name;

    public string weapon_type;

    public string cat_love;


    // Status page

    public string cat_lv;

    public string cat_max_lv;

    public string cat_exp;

    public string cat_next_exp;

    public string cat_start_exp;

    public string cat_max_hp;

    public string cat_love_max_hp;

    public string cat_love_atk;

    public string cat_hp;

    public string cat_atk;

    public string cat_speed;

    public string cat_skill_name;

    public string cat_skill_comment;

    public string cat_leader_skill_name;

    public string cat_leader_skill_comment;


    // Profile page

    public string cat_age;

    public string cat_birthday;

    public string cat_hobby;

    public string cat_talent;

    public string cat_like;

    public string cat_hate;

    public string cat_detail;

    public string cast_name;

    public string illustrator_name;

    public string cat_comment;


    // Ability page

    public int evo_step_num;

    public string cat_awake_lv;

    public string cat_grow_max_lv;

    public string cat_grow_lv;

    public string cat_combo_max;

    public string cat_combo_damage;

    public string cat_def;
}
