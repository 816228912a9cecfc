/*
 * Static table of user-facing Chinese text, grouped by name prefix. Entries with {0} or {1} are
 * templates for string.Format, and several use Unity rich-text color tags. The fields are public
 * static and not readonly, so any code can overwrite them at runtime.
 */
using UnityEngine;

public class StringData
{
    /// <summary>
    /// The color tag only renders where the target text component has rich text enabled.
    /// </summary>
    public static string guanggao_1 = "领取<color=red>3倍</color>奖励";
    public static string guanggao_2 = "收看数十秒广告即可";
    public static string guanggao_3 = "每天免费领取一次";
    public static string guanggao_4 = "逗你了~不用看广告！";
    public static string guanggao_5 = "小伙子，点击一下你有一半的机会跳过广告哦~";
    public static string guanggao_6 = "刷新通关水晶";
    public static string guanggao_7 = "小伙子手气不错！\n已为你跳过广告！";

    public static string shuijin_1 = "集齐！";
    /// <summary>
    /// The caller must supply {0}; for example, string.Format(shuijin_2, 10) fills the count into
    /// the sentence.
    /// </summary>
    public static string shuijin_2 = "集满{0}颗送你一个大家伙！";
    public static string shuijin_3 = "还差{0}颗水晶你将得到一个大家伙！";
    /// <summary>
    /// shuijin_1 and shuijin_4 hold the same text.
    /// </summary>
    public static string shuijin_4 = "集齐！";
    public static string shuijin_5 = "每过一关闯关关卡，奖励一颗水晶，集齐十颗之后送你一个大家伙！水晶每天凌晨重新计算！";
    public static string shuijin_6 = "不要动我的金币，给我放回去！";
    public static string shuijin_7 = "喏！给你大家伙！";

    public static string songDes = "漫漫人生路，伴君行一程。\n愿你三冬暖，愿你春不寒。\n送你一只小可爱，愿你好好善待它";
    public static string songTitip = "晨光游戏";
    public static string ChengJiuTitip = "成就奖励";
    public static string ChengJiuDes = "这是一只小可爱";
    public static string HeroTitip = "新冒险家！";

    public static string shibai_1 = "加油骚年";
    /// <summary>
    /// This has one placeholder. string.Format throws FormatException if a template references an
    /// index beyond the supplied arguments, such as {1} with only one argument.
    /// </summary>
    public static string shibai_2 = "折戟在第{0}关!";
    public static string shibai_3 = "恭喜通关!";

    public static string sound_1 = "关闭背景声音";
    public static string sound_2 = "打开背景声音";

    public static string wangluo_1 = "请联网后重试";

    public static string shake_1 = "关闭屏幕震动";
    public static string shake_2 = "打开屏幕震动";

    public static string joyStrick_on = "固定轮盘位置";
    public static string joyStrick_off = "不固定轮盘位置";

    public static string tongguanjiangli_1 = "一枚伙计碎片";
    public static string tongguanjiangli_2 = "一位伙计";
    public static string tongguanjiangli_3 = "{0}个金币";
    public static string tongguanjiangli_4 = "一堆金币";

    public static string daluandou_1 = "剩余:{0}";
    /// <summary>
    /// The hex color uses the #rrggbb form that rich text accepts.
    /// </summary>
    public static string daluandou_2 = "击杀:<color=#ff4605>{0}</color>";
    /// <summary>
    /// There are two placeholders, {0} before the colored word and {1} after it, so callers must
    /// pass two arguments in that order.
    /// </summary>
    public static string daluandou_3 = "{0}<color=#ff4605>击杀了</color>{1}";
    public static string daluandou_4 = "排名第{0}";
    public static string daluandou_5 = "不能选相同的技能";
    public static string daluandou_6 = "选择一个上阵技能";
    public static string daluandou_7 = "干掉一个！掠夺到新技能！";
    public static string daluandou_8 = "选择一个神技！";

    public static string shangdian_1 = "免费!";
    public static string shangdian_2 = "金币不足";
    public static string shangdian_3 = "已获取";
    /// <summary>
    /// The countdown value is inserted inside a color tag, so the format argument appears colored.
    /// </summary>
    public static string shangdian_4 = "刷新倒计时：<color=#8b4223>{0}</color>";
    public static string shangdian_5 = "每日礼物";
    public static string shangdian_6 = "起开，技能解锁后才能购买";

    public static string goufei_1 = "死亡:{0}";
    public static string goufei_2 = "撕裂";
    public static string goufei_3 = "排名第{0}";

    public static string dating_1 = "当前上阵技能未满，是否继续？\n点击左侧已解锁的技能，然后点击右侧技能栏即可上阵技能。";
    public static string dating_2 = "恭喜通过现阶段所有关卡！\n暂时的终点也是未来的起点，再会！";
    public static string dating_3 = "休息一下，欢迎下次观看";

    /// <summary>
    /// daoju_0 to daoju_4 differ only in the color tag that wraps the same {0} value.
    /// </summary>
    public static string daoju_0 = "<color=#1e851d>{0}</color>";
    public static string daoju_1 = "<color=#23529c>{0}</color>";
    public static string daoju_2 = "<color=#5f2199>{0}</color>";
    public static string daoju_3 = "<color=#9f6f13>{0}</color>";
    public static string daoju_4 = "<color=#ffae00>{0}</color>";
    public static string daoju_5 = "金币";

    /// <summary>
    /// This has no placeholder, unlike the other entries in this group.
    /// </summary>
    public static string jinengshenji_1 = "Lv.MAX";
    public static string jinengshenji_2 = "可升级至Lv.{0}";
    public static string jinengshenji_3 = "{0}金币";
    public static string jinengshenji_4 = "金币不足";
    public static string jinengshenji_5 = "技能卡不足";
    public static string jinengshenji_6 = "长按可连续升级";

    public static string petsuipian_1 = "普通:";
    public static string petsuipian_2 = "稀有:";
    public static string petsuipian_3 = "史诗:";
    public static string petsuipian_4 = "传说:";
    public static string petsuipian_5 = "新冒险家！";
    public static string petsuipian_6 = "新伙计！";
    public static string petsuipian_7 = "普通伙计碎片";
    public static string petsuipian_8 = "稀有伙计碎片";
    public static string petsuipian_9 = "史诗伙计碎片";
    public static string petsuipian_10 = "传说伙计碎片";

    /// <summary>
    /// Both arrays hold the same nine labels in the same order. Each is its own array instance, so
    /// changing one does not affect the other.
    /// </summary>
    public static string[] SkillToggleName = new string[] {"全部","攻击","防御","控制","位移","恢复","召唤","能量","被动" };
    public static string[] SuiJiName = new string[] { "全部", "攻击", "防御", "控制", "位移", "恢复", "召唤","能量", "被动" };

    public static string suijijineng_1 = "随机事件：{0}";

    public static string moshibugou = "魔石数量不足";

    public static string tafang_1 = "大获全胜";
    public static string tafang_2 = "折戟沉沙于第{0}关";
    public static string tafang_3 = "这个冒险家的天赋数量达到上限";
}
