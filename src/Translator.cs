/*
 * Replaces built-in UI strings with Russian text when GameData.language_settings is "Russian", by
 * looking up each component's whole current string in a table of hard-coded cases. A MonoBehaviour
 * that persists across scene loads reacts to every load. On the scene at build index 1 it first
 * rewrites InputField contents, then on every loaded scene it rewrites all Text components through
 * the static Translate method. Both passes scan every loaded component of their type and swap a
 * matched source string for its replacement, sometimes also setting the font size. Strings with no
 * case, and any language value other than "Russian", leave the UI as authored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Declares no fields. The only state it reads is GameData.language_settings and the strings
/// already on the components, and the only state it writes is those components' text and, for a few
/// cases, their font size.
/// </summary>
public class Translator : MonoBehaviour {

    void Awake () {
        // Keeping this GameObject alive across scene loads is what lets OnLevelWasLoaded run for
        // later scenes. Without it the object would be destroyed with its scene, and no later
        // scene would be translated.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Called on the surviving object after a scene has loaded, so the components of the new scene
    /// already exist when the scans below run.
    /// </summary>
    void OnLevelWasLoaded ()
    {
        // Input fields are rewritten only when the active scene is the one at build index 1; on
        // any other scene only Text components are processed. For example, loading the scene at
        // index 1 runs both passes, while loading index 2 runs Translate alone.
        if (SceneManager.GetActiveScene().buildIndex == 1)
            TranslateInputFields();

        // Runs on every scene load, after the input-field pass when that pass runs.
        Translate();
    }

    /// <summary>
    /// Rewrites the value of each InputField whose current text equals one of four upper-case field
    /// labels. Because the label is held in the field's text itself, the replacement becomes the
    /// field's content. A field holding anything else, such as a typed value or an already
    /// translated label, is skipped.
    /// </summary>
    void TranslateInputFields ()
    {
        // FindObjectsOfTypeAll returns every loaded InputField, inactive ones included, so fields
        // on hidden panels are rewritten as well as visible ones.
        InputField[] inputfields = Resources.FindObjectsOfTypeAll<InputField>();
        foreach (InputField inputfield in inputfields)
        {
            // The language is checked once per field. When it is not exactly "Russian"
            // (case-sensitive; a null value also fails), the loop visits every field and changes
            // nothing.
            if (GameData.language_settings == "Russian")
                switch (inputfield.text)
                {
                    case "NAME":
                        inputfield.text = "ИМЯ";
                        break;
                    case "NICKNAME":
                        inputfield.text = "ПСЕВДОНИМ";
                        break;
                    case "EMAIL":
                        inputfield.text = "ЭЛЕКТРОННАЯ ПОЧТА";
                        break;
                    // The key includes the parenthesised hint exactly as written, digits and
                    // spaces included. Any change to that hint in the scene stops this field from
                    // being replaced.
                    case "PASSWORD (8 CHARACTERS OR MORE)":
                        inputfield.text = "ПАРОЛЬ (НЕ МЕНЕЕ 8 СИМВОЛОВ)";
                        break;
                }
        }

        // This line is logged for every language except "English", including null or unrecognised
        // values where nothing was translated. Its presence only shows that the pass ran, not that
        // any field changed.
        if (GameData.language_settings != "English")
            print("Translated input fields.");
    }

    /// <summary>
    /// Assigns the hard-coded Russian string to every loaded Text component whose entire current
    /// string equals a case label. Matching is on the whole text, never on substrings: a Text
    /// reading "开始" becomes "ИГРАТЬ", while one reading "开始!" is left unchanged. Every replacement
    /// contains Cyrillic and no case label does, so a second run over already translated UI changes
    /// nothing. No case maps Russian text back to a source string, so setting the language back
    /// afterwards does not restore the authored text.
    /// </summary>
    public static void Translate ()
    {
        // Includes inactive Text components, so labels on hidden panels and popups are converted
        // before they are shown. The cost of the scan grows with the number of loaded Text
        // components, and it runs on every scene load.
        Text[] texts = Resources.FindObjectsOfTypeAll<Text>();
        // Each Text is handled on its own, with no early exit, so every component is compared even
        // after all known strings have been replaced.
        foreach (Text text in texts)
        {
            // The same per-component check as in the input pass: any value other than exactly
            // "Russian" leaves every Text as authored.
            if (GameData.language_settings == "Russian")
                switch (text.text)
                {
                    // The key holds rich-text colour markup and \n line breaks as raw characters,
                    // because Text.text stores markup unrendered. The authored string must
                    // therefore contain the same tag and the same breaks. The replacement keeps
                    // the same colour tag, so the highlighted word is still coloured when the
                    // component renders rich text.
                    case "You're playing the prequel of <color=#FF8C00FF>DEUL</color>, this original\nversion has been uploaded because of players\nrequests, you can get the newer version\nby tapping here":
                        text.text = "Вы играете в оригинальную версию <color=#FF8C00FF>DEUL</color>,\nкоторая была загружена в связи\nс многочисленными просьбами игроков,\nвы можете загрузить новую версию\nнажав на это сообщение";
                        break;
                    // Most keys from here on are the Chinese strings authored in the scenes. Each
                    // case maps one whole string to one Russian string.
                    case "即刻":
                        text.text = "Скоро";
                        break;
                    // Latin keys like this one are matched in the same way. The Cyrillic output
                    // never equals a key, so a translated label is not matched again on a later
                    // pass.
                    case "POOLI":
                        text.text = "ПУЛЬКА";
                        break;
                    case "起源":
                        text.text = "Н  А  Ч  А  Л  О";
                        break;
                    // Multi-line keys must break at the same places as the authored text; moving a
                    // \n in the scene without updating the key stops the match. These three
                    // waiting messages share their first line but differ after it, so each needs
                    // its own case.
                    case "请稍等,\n我们正在将您的游戏数据\n保存至游戏服务器":
                        text.text = "СЕКУНДОЧКУ, МЫ СОХРАНЯЕМ\nВАШИ ИГРОВЫЕ ДАННЫЕ\nНА СЕРВЕРЕ";
                        break;
                    case "请稍等,\n我们正在从游戏服务器\n加载您的游戏数据":
                        text.text = "СЕКУНДОЧКУ, МЫ ЗАГРУЖАЕМ\nВАШИ ИГРОВЫЕ ДАННЫЕ\nС СЕРВЕРА";
                        break;
                    case "请稍等,\n我们正在查看您位于游戏服务器上的\n游戏数据":
                        text.text = "СЕКУНДОЧКУ, МЫ ПРОВЕРЯЕМ\nВАШИ ИГРОВЫЕ ДАННЫЕ\nНА СЕРВЕРЕ";
                        break;
                    case "重置教程":
                        text.text = "СБРОСИТЬ ОБУЧЕНИЕ";
                        break;
                    case "查看中":
                        text.text = "ПРОВЕРКА";
                        break;
                    case "过早":
                        text.text = "СЛИШКОМ РАНО";
                        break;
                    case "加载 ->":
                        text.text = "ВЫБРАТЬ ->";
                        break;
                    case "购买 ->":
                        text.text = "КУПИТЬ ->";
                        break;
                    case "无限":
                        text.text = "БЕСКОНЕЧНЫЕ";
                        break;
                    case "在子弹商店中不断升级以便于解锁新的敌人和弹药":
                        text.text = "ПРОДОЛЖАЙТЕ ПОЛУЧАТЬ УРОВНИ ЧТОБЫ ОТКРЫТЬ НОВЫХ ВРАГОВ И ПАТРОНЫ В МАГАЗИНЕ ПУЛЬ";
                        break;
                    case "增加敌人射击失败以及射伤无辜者的几率":
                        text.text = "ПОВЫСИТЬ ШАНС ОСЕЧЕК СОПЕРНИКОВ И ШАНС ПОЯВЛЕНИЯ НЕВИНОВНЫХ";
                        break;
                    // The comma in this key is the full-width form. Text typed with an ASCII comma
                    // in that position would not match.
                    case "很明显，增加你的子弹的速度":
                        text.text = "УВЕЛИЧИТЬ СКОРОСТЬ ВАШИХ ПУЛЬ, ОЧЕВИДНО ЖЕ";
                        break;
                    // This key mixes an ASCII comma and space with Chinese text, and swapping
                    // either for its full-width form in the scene stops the match. Unlike most
                    // replacements, this one is lower-case.
                    case "公众抢险体验版, 仍在开发之中":
                        text.text = "открытый ранний доступ, игра в разработке";
                        break;
                    // The whole tutorial paragraph is one key, with mixed ASCII and full-width
                    // punctuation and no line breaks. The replacement is also a single line, so
                    // any wrapping comes from the component's own settings.
                    case "你好! 在这种模式下，你可以和你的朋友们使用同一台设备竞争. 左边的玩家控制右边的角色，右边的玩家控制左边的角色. 我知道，我知道, 这一开始可能会让你有些困惑, 但你最终还是会掌控住它的! 当灯亮起来之后就意味着该射击了,否则你就要接受失败惩罚了. 哦, 对了, 请不要射击灯泡, 我们的同伴已经厌倦了频繁地进行更换了.谢谢你.":
                        text.text = "ПРИВЕТ! В ЭТОМ РЕЖИМЕ ВЫ МОЖЕТЕ ИГРАТЬ ВМЕСТЕ С ВАШИМИ ДРУЗЬЯМИ ИСПОЛЬЗУЯ ОДНО УСТРОЙСТВО. ИГРОК СЛЕВА УПРАВЛЯЕТ ПЕРСОНАЖЕМ СПРАВА И НАОБОРОТ. Я ЗНАЮ, ЗНАЮ, СЛЕГКА ЗАПУТАННО, НО ВЫ РАЗБЕРЕТЕСЬ! КОГДА ЗАГОРИТСЯ СВЕТ - ПРИШЛО ВРЕМЯ СТРЕЛЯТЬ, ЕСЛИ ВЫ ПОПРОБУЙТЕ ВЫСТРЕЛИТЬ РАНЬШЕ, ТО ПОЛУЧИТЕ ОСЕЧКИ В КАЧЕСТВЕ ШТРАФА! А, И ДА, ПОЖАЛУЙСТА, НЕ СТРЕЛЯЙТЕ В ЛАМПОЧКУ, НАШ ПАРЕНЬ УСТАЛ ИХ МЕНЯТЬ. СПАСИБО.";
                        break;
                    // The ASCII single quotes around the mode name are part of the key and must
                    // appear in the authored text.
                    case "你好! 在这种模式下，你必须击败右边的娃娃. 你将控制左边的那一个.要控制你的娃娃，只需用你万能的手指拖动它就可以了! 你可以拳打脚踢另一个娃娃, 但是要小心，它可能也会对你的娃娃进行同样的操作! 在成功击打之后你会获得一些声望令牌，可以在'打破记录'模式中使用. 当战斗结束之后, 观众会告诉你，你是赢了还是输了.玩的开心!":
                        text.text = "ПРИВЕТ! В ЭТОМ РЕЖИМЕ ВАМ НУЖНО ОДОЛЕТЬ КУКЛУ СПРАВА. ВЫ КОНТРОЛИРУЕТЕ ТУ, ЧТО СЛЕВА. ЧТОБЫ УПРАВЛЯТЬ ВАШЕЙ КУКЛОЙ ПРОСТО ТАСКАЙТЕ ЕЕ ЗА ЧАСТИ ТЕЛА, ИСПОЛЬЗУЯ СВОЙ ПАЛЕЦ ВСЕВЛАСТИЯ! ВЫ МОЖЕТЕ БИТЬ РУКАМИ И ПИНАТЬСЯ, ОДНАКО, ДРУГАЯ КУКЛА МОЖЕТ ТО ЖЕ! ЗА УСПЕШНОЕ НАНЕСЕНИЕ УДАРА ВЫ БУДЕТЕ ПОЛУЧАТЬ ЖЕТОНЫ, КОТОРЫЕ ПОСЛЕ СМОЖЕТЕ ПОТРАТИТЬ В РЕЖИМЕ ИГРЫ НА РЕКОРД. В КОНЦЕ ПОЕДИНКА ТОЛПА СООБЩИТ ВАМ ПРОИГРАЛИ ВЫ ИЛИ ВЫИГРАЛИ. РАЗВЛЕКАЙТЕСЬ!";
                        break;
                    case "警告! 当你以游客模式进行该游戏时，你在其他设备上进行该游戏或者重新安装该游戏时将无法恢复你的游戏进程, 但你可以随时进行注册以便于保存您的游戏进度.":
                        text.text = "ВНИМАНИЕ! ПРИ ИГРЕ В КАЧЕСТВЕ ГОСТЯ ПОСЛЕ ПЕРЕУСТАНОВКИ ИГРЫ ВЫ УТРАТИТЕ ДОСТУП К СОХРАНЕННЫМ ДАННЫМ И НЕ СМОЖЕТЕ ПРОДОЛЖИТЬ ИГРУ НА ДРУГИХ УСТРОЙСТВАХ, НО ВЫ МОЖЕТЕ ВЫПОЛНИТЬ РЕГИСТРАЦИЮ ПОЗЖЕ, ПРОГРЕСС СОХРАНИТСЯ.";
                        break;
                    case "登录":
                        text.text = "ВОЙТИ";
                        break;
                    case "退出":
                        text.text = "ВЫЙТИ ИЗ АККАУНТА";
                        break;
                    case "画廊":
                        text.text = "ГАЛЕРЕЯ";
                        break;
                    case "视频采集":
                        text.text = "ЗАПИСЬ ВИДЕО";
                        break;
                    case "分享视频":
                        text.text = "ПОДЕЛИТЬСЯ ВИДЕО";
                        break;
                    case "注册":
                        text.text = "ПОДТВЕРДИТЬ";
                        break;
                    case "重置密码":
                        text.text = "СБРОСИТЬ ПАРОЛЬ";
                        break;
                    case "好的":
                        text.text = "ОКЕЙ";
                        break;
                    case "游戏网络支持":
                        text.text = "ПОДДЕРЖКА СЕТЕВЫХ ФУНКЦИЙ ПРЕДОСТАВЛЕНА";
                        break;
                    case "购买生命和声誉令牌":
                        text.text = "КУПИТЬ ЖИЗНИ И ЖЕТОНЫ СЛАВЫ";
                        break;
                    case "任意购买皆可禁用广告":
                        text.text = "ЛЮБАЯ ВАША ПОКУПКА ОТКЛЮЧИТ РЕКЛАМУ В ИГРЕ";
                        break;
                    case "高分排行榜":
                        text.text = "ТОП ЗА ВСЕ ВРЕМЯ";
                        break;
                    case "顶级敌潮":
                        text.text = "ТОП ВОЛН";
                        break;
                    case "每月":
                        text.text = "ТОП ЗА МЕСЯЦ";
                        break;
                    case "关卡":
                        text.text = "УРОВЕНЬ";
                        break;
                    case "敌潮":
                        text.text = "ВОЛНА";
                        break;
                    case "开始":
                        text.text = "ИГРАТЬ";
                        break;
                    case "布偶猫打架":
                        text.text = "КУКОЛЬНЫЙ ПОЕДИНОК";
                        break;
                    case "打破分数记录":
                        text.text = "ИГРА НА РЕКОРД";
                        break;
                    case "射击瓶子":
                        text.text = "СТРЕЛЬБА ПО БУТЫЛКАМ";
                        break;
                    // P1 and P2 are Latin keys replaced by one-letter Cyrillic tags. A tag with
                    // any other digit has no case and is left as is.
                    case "P1":
                        text.text = "И1";
                        break;
                    case "P2":
                        text.text = "И2";
                        break;
                    case "本地对抗":
                        text.text = "ПОЕДИНОК С ДРУГОМ";
                        break;
                    case "设置":
                        text.text = "НАСТРОЙКИ";
                        break;
                    case "统计":
                        text.text = "СТАТИСТИКА";
                        break;
                    case "排行榜":
                        text.text = "ТАБЛИЦЫ РЕКОРДОВ";
                        break;
                    case "成就":
                        text.text = "ДОСТИЖЕНИЯ";
                        break;
                    case "关于作者":
                        text.text = "АВТОРСТВО";
                        break;
                    // This one-character key is separate from "退出" and "退出菜单" further on. Because
                    // only whole strings match, a short key never fires on longer text that merely
                    // starts with it.
                    case "退":
                        text.text = "ВЫХОД";
                        break;
                    case "语言":
                        text.text = "ЯЗЫК";
                        break;
                    case "英语":
                        text.text = "РУССКИЙ";
                        break;
                    case "相机":
                        text.text = "КАМЕРА";
                        break;
                    case "双方":
                        text.text = "ОБА";
                        break;
                    case "单人":
                        text.text = "ОДИН";
                        break;
                    case "血液":
                        text.text = "КРОВЬ";
                        break;
                    case "展示":
                        text.text = "ПОКАЗЫВАТЬ";
                        break;
                    case "隐藏":
                        text.text = "СКРЫТЬ";
                        break;
                    case "音频":
                        text.text = "АУДИО";
                        break;
                    case "启用":
                        text.text = "ВКЛЮЧЕНО";
                        break;
                    case "音乐静音":
                        text.text = "БЕЗ МУЗЫКИ";
                        break;
                    case "声音静音":
                        text.text = "БЕЗ ЗВУКОВ";
                        break;
                    case "禁用":
                        text.text = "ВЫКЛЮЧЕНО";
                        break;
                    case "高分排行":
                        text.text = "РЕКОРД";
                        break;
                    case "射击数":
                        text.text = "ВЫСТРЕЛОВ";
                        break;
                    case "无辜者":
                        text.text = "НЕВИННЫХ";
                        break;
                    case "死亡数":
                        text.text = "СМЕРТЕЙ";
                        break;
                    case "发行商":
                        text.text = "ИЗДАТЕЛЬ";
                        break;
                    case "发行与支持":
                        text.text = "ИГРА ИЗДАНА ПРИ ПОДДЕРЖКЕ";
                        break;
                    case "开发商":
                        text.text = "РАЗРАБОТЧИК";
                        break;
                    case "伊万·彼得罗夫":
                        text.text = "ИВАН ПЕТРОВ";
                        break;
                    case "特别鸣谢":
                        text.text = "ОСОБАЯ БЛАГОДАРНОСТЬ";
                        break;
                    case "示例工作室的约翰":
                        text.text = "ДЖОНУ ИЗ КОМПАНИИ EXAMPLE STUDIO";
                        break;
                    case "返回":
                        text.text = "НАЗАД";
                        break;
                    case "游戏账号注册":
                        text.text = "РЕГИСТРАЦИЯ ИГРОВОГО АККАУНТА";
                        break;
                    case "名字":
                        text.text = "ИМЯ";
                        break;
                    case "昵称":
                        text.text = "ПСЕВДОНИМ";
                        break;
                    case "邮件":
                        text.text = "ЭЛЕКТРОННАЯ ПОЧТА";
                        break;
                    case "密码":
                        text.text = "ПАРОЛЬ";
                        break;
                    // Like "游" later on, this single character is a key distinct from the longer
                    // string that begins with it ("注册" above), and each gets its own replacement.
                    case "注":
                        text.text = "РЕГИСТРАЦИЯ";
                        break;
                    // Latin keys are case-sensitive: "LOG IN" matches only in capitals, so "Log
                    // in" would stay untranslated.
                    case "LOG IN":
                        text.text = "ВОЙТИ";
                        break;
                    case "游客":
                        text.text = "ГОСТЬ";
                        break;
                    case "已发送消息":
                        text.text = "СООБЩЕНИЕ ОТПРАВЛЕНО";
                        break;
                    case "已注册":
                        text.text = "УЖЕ СУЩЕСТВУЕТ";
                        break;
                    case "第一步验证":
                        text.text = "ПОДТВЕРДИТЕ ПОЧТУ";
                        break;
                    case "游":
                        text.text = "Гостевая";
                        break;
                    // Only the lower-case form "exit" matches here. It is a different key from
                    // "QUIT" near the end, although both produce exit-style labels.
                    case "exit":
                        text.text = "ВЫЙТИ ИЗ УЧЕТНОЙ ЗАПИСИ";
                        break;
                    case "查看你的电子邮件，验证你的账户":
                        text.text = "ПРОВЕРЬТЕ ВАШУ ЭЛЕКТРОННУЮ ПОЧТУ И ПОДТВЕРДИТЕ АККАУНТ";
                        break;
                    case "密码必须为8个以上的字符":
                        text.text = "ПАРОЛЬ ДОЛЖЕН СОСТОЯТЬ ИЗ 8 СИМВОЛОВ ИЛИ БОЛЕЕ";
                        break;
                    case "输入你的密码":
                        text.text = "ВВЕДИТЕ ВАШ ПАРОЛЬ";
                        break;
                    // The quoted ASCII token is part of the key. A message that puts a different
                    // word between the quotes is not matched.
                    case "'email' 不是一个有效的邮箱地址":
                        text.text = "НЕВЕРНО УКАЗАНА ЭЛЕКТРОННАЯ ПОЧТА";
                        break;
                    case "加载玩家配置文件出错或者文件不存在":
                        text.text = "ОШИБКА ПРИ ЗАГРУЗКЕ ПРОФИЛЯ ИЛИ ТАКОГО АККАУНТА НЕ СУЩЕСТВУЕТ";
                        break;
                    case "邮箱地址已经在使用了":
                        text.text = "ДАННАЯ ЭЛЕКТРОННАЯ ПОЧТА УЖЕ БЫЛА ЗАРЕГИСТРИРОВАНА";
                        break;
                    case "输入密码":
                        text.text = "ВВЕДИТЕ ПАРОЛЬ";
                        break;
                    case "输入你的名字":
                        text.text = "ВВЕДИТЕ ВАШЕ ИМЯ";
                        break;
                    case "输入你的昵称":
                        text.text = "ВВЕДИТЕ ВАШ ПСЕВДОНИМ";
                        break;
                    case "邮箱或密码不正确":
                        text.text = "НЕВЕРНЫЕ ЭЛЕКТРОННАЯ ПОЧТА ИЛИ ПАРОЛЬ";
                        break;
                    // The key includes the ASCII length range and the list of allowed characters.
                    // The message must be shown with exactly this wording for the replacement to
                    // apply.
                    case "昵称必须由3-32字符所组成，可包含: a-z, A-Z, 0-9, _":
                        text.text = "ПСЕВДОНИМ ДОЛЖЕН СОДЕРЖАТЬ ОТ 3 ДО 32 СИМВОЛОВ (КИРИЛЛИЦА, ПРОБЕЛЫ И ЗНАКИ ЗАПРЕЩЕНЫ)";
                        break;
                    // As with the email message, the quoted token belongs to the key, so only this
                    // exact message is replaced.
                    case "'nickname' 已经有人在使用了":
                        text.text = "ТАКОЙ ПСЕВДОНИМ УЖЕ ЗАНЯТ, ВЫБЕРИТЕ ДРУГОЙ";
                        break;
                    case "加载中":
                        text.text = "ЗАГРУЗКА";
                        break;
                    case "保存中":
                        text.text = "СОХРАНЕНИЕ";
                        break;
                    case "自定义":
                        text.text = "УКРАШЕНИЯ";
                        break;
                    // Achievement popup strings follow. Titles and descriptions are separate keys,
                    // so each visible Text is matched on its own string.
                    case "成就已解锁!":
                        text.text = "ОТКРЫТО ДОСТИЖЕНИЕ!";
                        break;
                    case "傀儡大师":
                        text.text = "КУКЛОВОД";
                        break;
                    case "在主菜单中抓取Pooli.":
                        text.text = "Схватить Пули в главном меню.";
                        break;
                    case "欢迎来到POOLI起源":
                        text.text = "ДОБРО ПОЖАЛОВАТЬ";
                        break;
                    case "你确定吗?":
                        text.text = "ВЫ УВЕРЕНЫ?";
                        break;
                    case "以游客模式访问游戏将使您\n在重新安装POOLI起源或者使用其他设备后\n无法使用您的游戏进程":
                        text.text = "ИГРА В КАЧЕСТВЕ ГОСТЯ НЕ ПОЗВОЛИТ ВАМ\nВОССТАНОВИТЬ ПРОГРЕСС ИГРЫ В СЛУЧАЕ\nПЕРЕУСТАНОВКИ ИГРЫ ИЛИ СМЕНЫ УСТРОЙСТВА";
                        break;
                    case "是":
                        text.text = "ДА";
                        break;
                    // The line breaks, and the comma before the final word, must match the
                    // authored text for this welcome message to be replaced.
                    case "欢迎来到\n锦标赛, 新人!":
                        text.text = "ДОБРО ПОЖАЛОВАТЬ\nВ ТУРНИР!";
                        break;
                    case "规则很简单:\n等待你的对手开始移动,\n然后率先射击获取胜利 (否则你将被罚失败)":
                        text.text = "ПРАВИЛА ОЧЕНЬ ПРОСТЫ:\nДОЖДИТЕСЬ НАЧАЛА ДВИЖЕНИЯ СОПЕРНИКА,\nЗАТЕМ ВЫСТРЕЛИТЕ В НЕГО ПЕРВЫМ\n(ВЫСТРЕЛИТЕ РАНЬШЕ - ПОЛУЧИТЕ ОСЕЧКИ В КАЧЕСТВЕ ШТРАФА)";
                        break;
                    // The digits and the "SP" labels are literal characters of the key. Changing a
                    // point value in the scene text would need the key changed too.
                    case "每一轮你都能得到一定的分数:\n子弹命中得3 SP , 解除对方武装得2 SP\n击杀敌人得1 SP(你可以将它们结合起来)":
                        text.text = "ЗА КАЖДЫЙ РАУНД ВЫ ПОЛУЧАЕТЕ ОЧКИ:\n3 ЗА ПОПАДАНИЕ В ПУЛЮ, 2 ЗА ВЫСТРЕЛ В ОРУЖИЕ СОПЕРНИКА\n1 ЗА ПОБЕДУ (ИХ МОЖНО СОВМЕЩАТЬ)";
                        break;
                    case "每一次行动你也会得到或者失去声誉令牌\n，你可以在每一轮结束的时候使用这些令牌,\n用它们来购买自定义物品\n或者特殊子弹":
                        text.text = "ЗА КАЖДОЕ ДЕЙСТВИЕ ВЫ ТАКЖЕ ПОЛУЧАЕТЕ ЖЕТОНЫ СЛАВЫ,\nКОТОРЫЕ ВЫ МОЖЕТЕ ПОТРАТИТЬ В КОНЦЕ КАЖДОГО ПОЕДИНКА\nИСПОЛЬЗУЙТЕ ИХ ДЛЯ ПОКУПКИ УКРАШЕНИЙ\nИЛИ ОСОБЫХ ПУЛЬ";
                        break;
                    case "明白了!":
                        text.text = "ОКЕЙ!";
                        break;
                    case "击杀数":
                        text.text = "УБИЙСТВ";
                        break;
                    case "准备好":
                        text.text = "ПРИГОТОВЬСЯ";
                        break;
                    case "出发":
                        text.text = "ВПЕРЕД";
                        break;
                    case "射击一些瓶子":
                        text.text = "СТРЕЛЯТЬ ПО БУТЫЛКАМ";
                        break;
                    case "回合结束":
                        text.text = "РАУНД ОКОНЧЕН";
                        break;
                    case "点击这里或者向上滑动来继续":
                        text.text = "НАЖМИТЕ ЗДЕСЬ ИЛИ ПРОВЕДИТЕ ПО ЭКРАНУ\nСНИЗУ-ВВЕРХ ЧТОБЫ ПРОДОЛЖИТЬ";
                        break;
                    case "观看视频获得免费的生命":
                        text.text = "ПОСМОТРЕТЬ ВИДЕО И ПОЛУЧИТЬ БЕСПЛАТНЫЕ ЖИЗНИ";
                        break;
                    case "保存 & 退出":
                        text.text = "СОХРАНИТЬ И ВЫЙТИ";
                        break;
                    case "购买子弹":
                        text.text = "КУПИТЬ ПУЛИ";
                        break;
                    case "子弹商店":
                        text.text = "МАГАЗИН ПУЛЬ";
                        break;
                    case "自1836以来令人惊讶的对手":
                        text.text = "УДИВЛЯЕМ ОППОНЕНТОВ С 1836 Г.";
                        break;
                    case "声誉令牌可用:":
                        text.text = "ЖЕТОНОВ СЛАВЫ В НАЛИЧИИ:";
                        break;
                    // Bullet names with a \n between the two words are distinct keys from the same
                    // words on one line, such as "剃刀子弹已解锁" or "剃刀弹药" below. Each layout needs its
                    // own case.
                    case "剃刀\n子弹":
                        text.text = "РАЗРЫВНАЯ\nПУЛЯ";
                        break;
                    case "吸收\n子弹":
                        text.text = "ПОГЛОЩАЮЩАЯ\nПУЛЯ";
                        break;
                    case "即时\n子弹":
                        text.text = "МГНОВЕННАЯ\nПУЛЯ";
                        break;
                    case "普通\n子弹":
                        text.text = "ОБЫЧНАЯ\nПУЛЯ";
                        break;
                    // Along with the text, this case sets fontSize to 110. Other cases keep the
                    // scene's font size. The new size stays on the component, and since the new
                    // text never matches again, a later pass neither reapplies nor resets it.
                    case "战胜":
                        text.text = "ПОРАЖЕНИЕ";
                        text.fontSize = 110;
                        break;
                    case "退出菜单":
                        text.text = "ВЫЙТИ\nВ МЕНЮ";
                        break;
                    case "购买生命":
                        text.text = "КУПИТЬ\nЖИЗНИ";
                        break;
                    case "继续":
                        text.text = "ОЖИТЬ";
                        break;
                    case "再来一次":
                        text.text = "ИГРАТЬ\nЗАНОВО";
                        break;
                    case "你想要改善什么?":
                        text.text = "КАКОЙ НАВЫК ВЫ ХОТИТЕ УЛУЧШИТЬ?";
                        break;
                    case "等级上升!":
                        text.text = "УРОВЕНЬ ПОЛУЧЕН!";
                        break;
                    case "幸运":
                        text.text = "УДАЧА";
                        break;
                    case "子弹速度":
                        text.text = "СКОРОСТЬ ПУЛИ";
                        break;
                    case "...敬请期待":
                        text.text = "...БУДУТ И ДРУГИЕ";
                        break;
                    case "难度":
                        text.text = "СЛОЖНОСТЬ";
                        break;
                    // Each level badge number is its own key. Only 02, 05, 10 and 12 have cases,
                    // so a badge reading "LVL\n03" would not be translated.
                    case "LVL\n02":
                        text.text = "УР.\n02";
                        break;
                    case "LVL\n05":
                        text.text = "УР.\n05";
                        break;
                    case "LVL\n10":
                        text.text = "УР.\n10";
                        break;
                    case "剃刀子弹已解锁":
                        text.text = "РАЗРЫВНЫЕ ПУЛИ ОТКРЫТЫ";
                        break;
                    case "吸收子弹已解锁":
                        text.text = "ПОГЛОЩАЮЩИЕ ПУЛИ ОТКРЫТЫ";
                        break;
                    case "即时子弹已解锁":
                        text.text = "МГНОВЕННЫЕ ПУЛИ ОТКРЫТЫ";
                        break;
                    case "彩虹子弹轨迹已解锁":
                        text.text = "ОТКРЫТ РАДУЖНЫЙ СЛЕД ПУЛИ";
                        break;
                    case "敌人FRANK已解锁":
                        text.text = "ОТКРЫТ НОВЫЙ ВРАГ: ФРЭНК";
                        break;
                    case "马面具已解锁":
                        text.text = "ОТКРЫТА МАСКА ЛОШАДИ";
                        break;
                    case "敌人GILZA已解锁":
                        text.text = "ОТКРЫТ НОВЫЙ ВРАГ: ГИЛЬЗА";
                        break;
                    case "突然地,\u00A0DISCO!":
                        text.text = "НЕОЖИДАННО, ДИСКОТЕКА!";
                        break;
                    case "Pooli和一个坏家伙都失败了，然后一个随机的迪斯科活动开始了.":
                        text.text = "Пули и плохой парень оба промахнулись и внезапно началась дискотека.";
                        break;
                    case "湿滑的地板":
                        text.text = "СКОЛЬЗКИЙ ПОЛ";
                        break;
                    case "使用设备加速计在Pooli死亡的时候拖拽她的身体.":
                        text.text = "Использовать акселерометр устройства в то время как Пули мертва.";
                        break;
                    case "你爸爸会为你骄傲的":
                        text.text = "ТВОЙ ОТЕЦ ГОРДИЛСЯ БЫ ТОБОЙ";
                        break;
                    case "杀死一个坏家伙.":
                        text.text = "Убить плохого парня.";
                        break;
                    case "让子弹命中地板!":
                        text.text = "ДА ПРОНЗЯТ ЖЕ ПУЛИ ПОЛ!";
                        break;
                    case "射击地板.":
                        text.text = "Выстрелить в пол.";
                        break;
                    case "那尴尬的时刻":
                        text.text = "ЭТОТ НЕЛОВКИЙ МОМЕНТ";
                        break;
                    case "Pooli和一个坏家伙都失败了.":
                        text.text = "У Пули и плохого парня произошли осечки.";
                        break;
                    case "你不再需要它了":
                        text.text = "ТЕБЕ ЭТО БОЛЬШЕ НЕ ПОНАДОБИТСЯ";
                        break;
                    case "在坏人已经死了的时候解除一个人的武装.":
                        text.text = "Обезоружить плохого парня в то время как он уже мертв.";
                        break;
                    case "嘿! 把它还给我!":
                        text.text = "ЭЙ! ОТДАЙ!";
                        break;
                    case "丢失你的枪.":
                        text.text = "Потерять пистолет.";
                        break;
                    case "今天不是你的幸运日":
                        text.text = "НЕ ТВОЙ ДЕНЬ";
                        break;
                    case "解除一个坏家伙的武装.":
                        text.text = "Обезоружить плохого парня.";
                        break;
                    case "你是个好人!":
                        text.text = "ЭТО ТАК МИЛО!";
                        break;
                    case "没有杀死一个无辜者.":
                        text.text = "Не убить невинного.";
                        break;
                    case "你可真是个坏家伙":
                        text.text = "ТЫ УЖАСНЫЙ ЧЕЛОВЕК";
                        break;
                    case "杀死一个无辜者.":
                        text.text = "Убить невинного.";
                        break;
                    case "蹒跚学步:我的第一次失败":
                        text.text = "РУК-ВО ДЛЯ 'ЧАЙНИКОВ': ОСЕЧКИ";
                        break;
                    case "试图过早射击.":
                        text.text = "Попытаться выстрелить слишком рано.";
                        break;
                    case "死亡只是一个开始":
                        text.text = "СМЕРТЬ ЭТО ТОЛЬКО НАЧАЛО";
                        break;
                    case "Pooli死了.":
                        text.text = "Пули погибла.";
                        break;
                    case "天生的投枪手":
                        text.text = "ПРИРОЖДЕННЫЙ СТРЕЛОК";
                        break;
                    case "射出一颗子弹, 然后解除一个坏家伙的武装,最后杀死他们.":
                        text.text = "Попасть в пулю, обезоружить плохого парня и после убить его.";
                        break;
                    case "一见钟情":
                        text.text = "ЛЮБОВЬ С ПЕРВОГО ВЗГЛЯДА";
                        break;
                    case "两颗子弹相撞.":
                        text.text = "Попасть во встречную пулю.";
                        break;
                    case "好吧, 很幸运!":
                        text.text = "ОГО! ВОТ ЭТО УДАЧА!";
                        break;
                    case "发射子弹失败了,然后有一个坏家伙没有射中.":
                        text.text = "Плохой парень промахнулся после того как у Пули произошла осечка.";
                        break;
                    // This key and "碰巧" further down produce the same replacement. C# rejects
                    // duplicate case labels at compile time, so each source string can appear only
                    // once in this switch, while different sources may share one output.
                    case "瓶盖会":
                        text.text = "БЫВАЕТ";
                        break;
                    case "被瓶子砸死.":
                        text.text = "Погибнуть от удара бутылкой.";
                        break;
                    case "切片 & 掷骰子":
                        text.text = "БАБАХ!";
                        break;
                    case "解锁剃刀子弹.":
                        text.text = "Открыть разрывные пули.";
                        break;
                    case "人头落地":
                        text.text = "ГОЛОВУ С ПЛЕЧ!";
                        break;
                    case "砍掉一个敌人的头颅.":
                        text.text = "Отсрелить голову плохого парня.";
                        break;
                    case "打断一条腿":
                        text.text = "СИНЯК БУДЕТ";
                        break;
                    case "砍掉一个敌人的一条腿.":
                        text.text = "Отсрелить ногу плохого парня.";
                        break;
                    case "握住我有力的手":
                        text.text = "РУКА ПОМОЩИ";
                        break;
                    case "砍掉一个敌人的一只手.":
                        text.text = "Отстрелить руку плохого парня.";
                        break;
                    case "在我肚子里":
                        text.text = "ПОЛЕЗАЙ КО МНЕ В ЖИВОТ";
                        break;
                    case "解锁吸收子弹.":
                        text.text = "Открыть поглощающие пули.";
                        break;
                    case "虫虫吃光光":
                        text.text = "НЯМ НЯМ НЯМ";
                        break;
                    case "吞掉一个敌人的子弹.":
                        text.text = "Поглотить пулю противника.";
                        break;
                    case "转瞬即逝":
                        text.text = "Я, КАЖЕТСЯ, МОРГНУЛ";
                        break;
                    case "解锁即时子弹.":
                        text.text = "Открыть мгновенные пули.";
                        break;
                    case "他们没有预料到":
                        text.text = "ИЗ НИОТКУДА";
                        break;
                    case "使用即时子弹杀死一个敌人.":
                        text.text = "Убить плохого парня при помощи мгновенной пули.";
                        break;
                    case "粉碎":
                        text.text = "ХРЯСЬ!";
                        break;
                    case "射击一个玻璃瓶子.":
                        text.text = "Попасть в бутылку.";
                        break;
                    case "资源回收":
                        text.text = "ГДЕ УБОРЩИК?";
                        break;
                    case "射击100个瓶子.":
                        text.text = "Попасть в 100 бутылок.";
                        break;
                    case "漂亮的眼镜":
                        text.text = "ДАЙ ПОТАСКАТЬ";
                        break;
                    case "射穿敌人的眼镜.":
                        text.text = "Сбить очки с плохого парня.";
                        break;
                    case "别跟自己玩了":
                        text.text = "ХВАТИТ ИГРАТЬ С САМИМ СОБОЙ";
                        break;
                    case "玩一场对弈游戏.":
                        text.text = "Сыграть в совместный режим.";
                        break;
                    case "反重力弹药":
                        text.text = "АНТИГРАВИ ПУЛИ";
                        break;
                    case "剃刀弹药":
                        text.text = "РАЗРЫВНЫЕ ПУЛИ";
                        break;
                    case "即时弹药":
                        text.text = "МГНОВЕННЫЕ ПУЛИ";
                        break;
                    case "吸收弹药":
                        text.text = "ПОГЛОЩАЮЩИЕ ПУЛИ";
                        break;
                    // These five purchase-button cases also set fontSize to 14. The amounts and
                    // the "FT" suffix are literal parts of both key and replacement. For example,
                    // "购买5条生命\n& 1200 FT" matches, but the same label with any other amount would
                    // stay untranslated.
                    case "购买5条生命\n& 1200 FT":
                        text.text = "КУПИТЬ 5 ЖИЗНЕЙ\nИ 1200 FT";
                        text.fontSize = 14;
                        break;
                    case "购买12条生命\n& 2400 FT":
                        text.text = "КУПИТЬ 12 ЖИЗНЕЙ\nИ 2400 FT";
                        text.fontSize = 14;
                        break;
                    case "购买50条生命\n& 10000 FT":
                        text.text = "КУПИТЬ 50 ЖИЗНЕЙ\nИ 10000 FT";
                        text.fontSize = 14;
                        break;
                    case "购买150条生命\n& 25000 FT":
                        text.text = "КУПИТЬ 150 ЖИЗНЕЙ\nИ 25000 FT";
                        text.fontSize = 14;
                        break;
                    case "购买500条生命\n& 百万 FT":
                        text.text = "КУПИТЬ 500 ЖИЗНЕЙ\nИ МИЛЛИОН FT";
                        text.fontSize = 14;
                        break;
                    case "反重力\n子弹":
                        text.text = "АНТИГРАВИ\nПУЛЯ";
                        break;
                    // This badge follows the same rule as the badges above: only the exact
                    // "LVL\n12" string with its line break is replaced.
                    case "LVL\n12":
                        text.text = "УР.\n12";
                        break;
                    case "反重力子弹已解锁":
                        text.text = "АНТИГРАВИ ПУЛИ ОТКРЫТЫ";
                        break;
                    case "关闭":
                        text.text = "ЗАКРЫТЬ";
                        break;
                    case "碰巧":
                        text.text = "БЫВАЕТ";
                        break;
                    case "Pooli和一个坏家伙都丢失了自己的枪.":
                        text.text = "Пули и плохой парень оба лишились своих пистолетов.";
                        break;
                    case "没有人讲这个故事":
                        text.text = "И НЕКОМУ РАССКАЗАТЬ ОБ ЭТОМ";
                        break;
                    case "Pooli和一个坏家伙杀死了彼此.":
                        text.text = "Пули и плохой парень оба погибли.";
                        break;
                    case "振翅飞翔":
                        text.text = "РАСПРАВЬ СВОИ КРЫЛЬЯ";
                        break;
                    case "解锁反引力子弹.":
                        text.text = "Открыть антигравитационные пули.";
                        break;
                    case "放飞我的美丽":
                        text.text = "ЛЕТИТЕ, МОИ МИЛЫЕ";
                        break;
                    case "使用反引力子弹杀死一个敌人.":
                        text.text = "Убить противника при помощи антигравитационной пули.";
                        break;
                    case "胡桃钳":
                        text.text = "ЩЕЛКУНЧИК";
                        break;
                    case "来一次跨部击杀.":
                        text.text = "Я думаю, это достижение не нуждается в описании.";
                        break;
                    case "破碎":
                        text.text = "УСТРОЙ ДЕСТРОЙ";
                        break;
                    case "仅仅只射穿一扇窗户，然后生存下来.":
                        text.text = "Безнаказанно выстрелить в окно и выжить.";
                        break;
                    case "你觉得幸运吗，小子?":
                        text.text = "ПОЗОЛОЧЕННАЯ РУЧКА";
                        break;
                    case "不要动，不要死.":
                        text.text = "Бездействовать и не погибнуть.";
                        break;
                    case "雷霆杀机":
                        text.text = "ПРИВЕТ, АСФАЛЬТ";
                        break;
                    case "将一个敌人赶出窗户.":
                        text.text = "Разбить оппонентом окно.";
                        break;
                    case "SPECCY UPPIES":
                        text.text = "ЧЕКАНКА ОЧКОВ";
                        break;
                    case "在空中射击玻璃杯.":
                        text.text = "Выстрелить в очки, пока они находятся в воздухе.";
                        break;
                    case "弹弹堂":
                        text.text = "ЧЕКАНКА ПИСТОЛЕТА";
                        break;
                    case "在空中射一枪.":
                        text.text = "Выстрелить в пистолет, пока он находится в воздухе.";
                        break;
                    case "W-W-W-窗户破坏者":
                        text.text = "ХУЛИGUN";
                        break;
                    case "使用一把敌人的枪破坏一扇窗户.":
                        text.text = "Разбить окно при помощи пистолета оппонента.";
                        break;
                    case "满意":
                        text.text = "УДОВЛЕТВОРЕНИЕ";
                        break;
                    case "在对弈模式中射击灯泡.":
                        text.text = "Выстрелить в лампочку в совместном режиме.";
                        break;
                    // "QUIT" is an upper-case Latin key, separate from "exit" and "LOG IN". Each
                    // matches only the exact casing written here.
                    case "QUIT":
                        text.text = "ВЫЙТИ";
                        break;
                    // This differs from "再来一次" only by the trailing question mark, so the two are
                    // separate entries with different replacements. Text without the question mark
                    // takes the earlier case.
                    case "再来一次?":
                        text.text = "ЕЩЕ РАЗОК?";
                        break;
                }
        }

        // Logged once per call, not per component, and whether or not anything matched. It appears
        // for every language value except "English", null included.
        if (GameData.language_settings != "English")
            print("Translated every text component.");
    }
}
