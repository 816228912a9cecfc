/*
 * Plays short battles through GameRun and checks the combat rules against what they leave behind:
 * the damage a hit deals, the angles of a volley, how bullets and areas end, buffs and skill
 * levels, the daily global event, cooldowns and path finding. Each test first starts a battle, or
 * the game with GameRun.Start. It then moves time on with "wait" steps and presses HUD buttons
 * with "tap" steps passed to GameRun.Do. Finally it reads the results from the hero, the enemies,
 * the save held in GameData, and the Spawn object whose children are the bullets.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules a normal level rests on: damage, buffs, cooldowns and paths.
/// </summary>
public class BattleRuleTests
{
    /// <summary>
    /// Path prefix of the main HUD in the UI tree, used to build "tap" targets.
    /// </summary>
    const string Hud = "UIRoot/HUDParent/MainUI";

    /// <summary>The start angles of the active bullets of that name, in order.</summary>
    static List<float> Angles(string strName)
    {
        // Bullets are children of the Spawn object. Pooled children that are inactive are skipped,
        // and sorting makes the result independent of firing order.
        Transform aSpawn = GameRun.Active("Spawn").transform;
        List<float> lt = new List<float>();
        for (int i = 0; i < aSpawn.childCount; i++)
        {
            if (aSpawn.GetChild(i).name == strName && aSpawn.GetChild(i).gameObject.activeInHierarchy)
                lt.Add(aSpawn.GetChild(i).GetComponent<BulletBase>().fStartAngle);
        }
        lt.Sort();
        return lt;
    }

    static int ActiveBullets(string strName) => Angles(strName).Count;

    static GameObject Load(string strPath) => Singleton<ResouceLoadManager>.Instance.LoadObj(strPath);

    [Fact]
    public void DamageFollowsDefenceCritAndDodge()
    {
        GameRun.StartBattle();
        GameRun.Do("wait 2.5");
        // Find gives null while no enemy is present, which is why the 2.5 s wait comes first.
        ControlBase aEnemy = Singleton<PlayerManager>.Instance.GetAllControlBase().Find(c => c.m_eCamp == T_Camp.Enemy);
        Dictionary<T_BaseCharacterAttribute, float> mapHero = GameRun.Hero.m_aPlayerData.m_mapBaseAttribute;
        Dictionary<T_BaseCharacterAttribute, float> mapEnemy = aEnemy.m_aPlayerData.m_mapBaseAttribute;
        // These values remove every random factor: no crit, no Miaosha, no dodge. Defence is fixed
        // at 500 and HP at 10000, so no hit kills.
        mapHero[T_BaseCharacterAttribute.E_Crit] = 0;
        mapHero[T_BaseCharacterAttribute.E_CritValue] = 1;
        mapHero[T_BaseCharacterAttribute.E_Miaosha] = 0;
        mapEnemy[T_BaseCharacterAttribute.E_Dodge] = 0;
        mapEnemy[T_BaseCharacterAttribute.E_PhysicsDefense] = 500;
        mapEnemy[T_BaseCharacterAttribute.E_MaxHP] = 10000;
        aEnemy.m_aPlayerData.CurHP = 10000;
        int nSkillID = GameRun.Hero.m_ltSkill[0].m_nSkillId;

        // Defence cuts the damage by PublicConst.nDefenseScale / (nDefenseScale + defence).
        HurtAgs aHit = GameRun.Hero.HurtCharacter(nSkillID, 100, aEnemy);
        Assert.False(aHit.bCrit);
        // 100 damage keeps two thirds of itself against defence 500 (66.667), so the formula above
        // holds with nDefenseScale at 1000; HP falls from 10000 to 9933.333.
        Assert.Equal(66.667f, aHit.fHurt, 2);
        Assert.Equal(9933.333f, aEnemy.m_aPlayerData.CurHP, 2);

        // A sure crit adds CritValue times the damage.
        mapHero[T_BaseCharacterAttribute.E_Crit] = 1;
        HurtAgs aCrit = GameRun.Hero.HurtCharacter(nSkillID, 100, aEnemy);
        Assert.True(aCrit.bCrit);
        // The uncritted 66.667 plus CritValue 1 times 66.667 gives 133.333.
        Assert.Equal(133.333f, aCrit.fHurt, 2);

        // Dodge above the attacker's hit always misses.
        mapEnemy[T_BaseCharacterAttribute.E_Dodge] = 0.75f;
        mapHero[T_BaseCharacterAttribute.E_MingZhong] = -0.5f;
        HurtAgs aMiss = GameRun.Hero.HurtCharacter(nSkillID, 100, aEnemy);
        Assert.Equal(0, aMiss.fHurt);
        // The enemy has taken 66.667 + 133.333 = 200 so far, which leaves 9800. The miss takes
        // nothing.
        Assert.Equal(9800, aEnemy.m_aPlayerData.CurHP, 2);

        // HP stored above its cap reads as the cap.
        aEnemy.m_aPlayerData.CurHP = 2E+06f;
        Assert.Equal(MyTools.GetShangXianByType(T_BaseCharacterAttribute.E_HP), aEnemy.m_aPlayerData.CurHP);
    }

    [Fact]
    public void FansOfBulletsAreCentredOnTheirAim()
    {
        GameRun.StartBattle();
        int nSkillID = GameRun.Hero.m_ltSkill[0].m_nSkillId;
        // Four shots over 40 degrees each side are 20 apart.
        GameRun.Hero.FreeBullet(null, nSkillID, Load("Prefer/Skill/Bullet/Fan"), 1, 90, 1, 1);
        // The four angles average to the aim of 90, with 20 degrees between neighbours.
        Assert.Equal(new List<float> { 60, 80, 100, 120 }, Angles("EnemyShot"));

        GameObject aSpray = Load("Prefer/Skill/Bullet/TotemSpray");
        // With nNum at 1 the spray fires a single arrow straight along the aim.
        aSpray.GetComponent<BulletIntervalTimeAngleView>().m_aBulletBaseViewData.nNum = 1;
        GameRun.Hero.FreeBullet(null, nSkillID, aSpray, 1, 90, 1, 1);
        Assert.Equal(new List<float> { 90 }, Angles("Arrow"));
    }

    [Fact]
    public void ABulletWithNoCasterEndsOnAHitAndAPullingAreaLetsGoWhenItEnds()
    {
        GameRun.StartBattle();
        GameRun.Do("wait 2.5");
        ControlBase aEnemy = GameRun.Foes()[0];
        GameObject aShot = Load("Prefer/Skill/Bullet/EnemyShot");
        aShot.transform.position = aEnemy.GetColliderPos();
        // Both caster arguments are null. The shot sits on the enemy's collider, so the 0.1 s wait
        // is enough for it to hit and go inactive.
        aShot.GetComponent<BulletBase>().Init(0, 10, 0, T_Camp.Player, T_PlayerType.Player, null, null, 1, 1);
        GameRun.Do("wait 0.1");
        Assert.False(aShot.activeInHierarchy);

        // An area that adds no buffs, pulling to its centre.
        GameObject aField = Load("Prefer/Skill/Bullet/TotemField");
        BulletContinue aPull = aField.GetComponent<BulletContinue>();
        // With no buffs left, the pull is the only thing the area does to the enemy.
        aPull.ltBuffDataBase.Clear();
        // The centre lies 1 unit beside the enemy, so the pull has a direction and MoveVector
        // cannot be zero.
        aField.transform.position = aEnemy.GetColliderPos() + new Vector2(1, 0);
        GameRun.Hero.FreeBullet(null, GameRun.Hero.m_ltSkill[0].m_nSkillId, aField, 1, 0, 1, 1);
        GameRun.Do("wait 0.1");
        Assert.NotEqual(Vector2.zero, aEnemy.MoveVector);
        aPull.DoDestroy();
        // No wait follows DoDestroy, so the pull must be released within that call.
        Assert.Equal(Vector2.zero, aEnemy.MoveVector);
    }

    [Fact]
    public void ABuffAddsItsValueForItsTime()
    {
        GameRun.StartBattle();
        float fAttack = GameRun.Hero.m_aPlayerData.CurAttack;
        // The second skill button holds 狂暴: attack +50% for 5 s.
        GameRun.Do("tap " + Hud + "/Skills/SkillButton1/Button", "wait 0.1");
        // The bonus is half of BaseAttack, not of the current attack.
        Assert.Equal(fAttack + GameRun.Hero.m_aPlayerData.BaseAttack * 0.5f, GameRun.Hero.m_aPlayerData.CurAttack, 3);
        // The attack buff records the skill SN 2002 it came from.
        Assert.Equal(2002, GameRun.Hero.m_aPlayerData.m_ltAllBuff.Find(a => a.m_aBuffData.m_eBaseCharacterAttribute == T_BaseCharacterAttribute.E_Attack).nSkillSN);

        GameRun.Do("wait 5");
        // 0.1 + 5 s have passed, beyond the buff's 5 s, so the attack is back to where it started.
        Assert.Equal(fAttack, GameRun.Hero.m_aPlayerData.CurAttack, 3);
    }

    [Fact]
    public void SkillCardsRaiseTheSavedLevelUpToFullAndTheLevelRaisesTheSkillsBuff()
    {
        GameRun.Start();
        int nFull = MyTools.GetSkillFullLv(2002);
        for (int i = 0; i < nFull; i++)
        {
            // Each card is added on its own. After nFull of them the saved level must equal nFull,
            // which is checked next.
            Singleton<GameData>.Instance.AddItem(2002, 1);
        }
        Assert.Equal(nFull, Singleton<GameData>.Instance.GetSkillLvBySN(2002));
        // A skill at its full level drops out of the list of unlocked skills that still need
        // cards.
        Assert.DoesNotContain(2002, Singleton<GameData>.Instance.GetUnLockAndNotFullCardNumSkill());

        // bKeepSave keeps the levels built above, so the battle fights at the full level.
        GameRun.StartBattle(bKeepSave: true);
        float fAttack = GameRun.Hero.m_aPlayerData.CurAttack;
        // At the full level 狂暴 doubles the attack instead of adding half.
        GameRun.Do("tap " + Hud + "/Skills/SkillButton1/Button", "wait 0.1");
        Assert.Equal(fAttack + GameRun.Hero.m_aPlayerData.BaseAttack, GameRun.Hero.m_aPlayerData.CurAttack, 3);
    }

    [Fact]
    public void TheDaysGlobalEventActsOnTheHeroAndANewDayDrawsAnother()
    {
        GameRun.StartBattle(nGlobeEvent: 0);
        int nEvent = Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.nGlobeEventType;
        // This seed draws E_SkillFull: the hero's skills fight at their full level.
        Assert.Equal("43", Singleton<AllSkillData>.Instance.m_aAllRandomGlobeData[nEvent.ToString()]["m_aGlobeType"].Value);
        // The event raises only the level used in battle; the saved level stays 1.
        Assert.Equal(1, Singleton<GameData>.Instance.GetSkillLvBySN(2002));
        Assert.Equal(MyTools.GetSkillFullLv(2002), GameRun.Hero.m_ltSkill.Find(a => null != a && a.m_aSkillData.nSN == 2002).nLv);

        PlayGameSaveData aPlay = Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData;
        // Moving the last login back a day and saving makes the restart by GameRun.Start(true)
        // count a new day, which clears the event to 0. The next battle must then draw a new one.
        aPlay.m_lLastDengluTime = System.DateTime.Now.AddDays(-1).ToBinary();
        Singleton<GameData>.Instance.SavePlayerData();
        GameRun.Start(true);
        Assert.Equal(0, Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.nGlobeEventType);
        GameRun.StartBattle(nGlobeEvent: 0, bKeepSave: true);
        Assert.NotEqual(0, Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.nGlobeEventType);
    }

    [Fact]
    public void ASkillWaitsForItsCooldown()
    {
        GameRun.StartBattle();
        const string Attack = Hud + "/Skills/AttackButton/Button";
        GameRun.Do("tap " + Attack);
        // One tap fires three knives and shows the cooldown image over the button.
        Assert.Equal(3, ActiveBullets("Knife"));
        Assert.True(GameRun.Active(Attack + "/CD").GetComponent<Image>().enabled);

        GameRun.Do("wait 1.5", "tap " + Attack);
        // At 1.5 s the first knives are gone and the tap fires nothing, because the cooldown is
        // still running.
        Assert.Equal(0, ActiveBullets("Knife"));

        GameRun.Do("wait 1.5", "tap " + Attack);
        // By 3 s the cooldown has ended and the tap fires three knives again.
        Assert.Equal(3, ActiveBullets("Knife"));
    }

    [Fact]
    public void APathGoesAroundAWall()
    {
        GameRun.StartBattle();
        // The map has a wall at x = 17 from y = 11 to 13, below its top row of walls.
        List<NodeItem> ltPath = Singleton<AStartFindPath>.Instance.FindingPath(new Vector2(15.5f, 12.5f), new Vector2(19.5f, 12.5f), 0.4f);
        Assert.Equal(new Vector2(19.5f, 12.5f), ltPath[ltPath.Count - 1].vPos);
        Assert.DoesNotContain(ltPath, a => a.bWall);
        NodeItem aCross = ltPath.Find(a => a.x == 17);
        // The path crosses column 17 below y = 11, under the wall, because the row of walls above
        // it blocks the way over.
        Assert.True(aCross.y < 11);
    }
}
