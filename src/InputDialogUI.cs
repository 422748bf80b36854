/*
 * Shows a single-line text input dialog on the top UI layer and hands the entered text to a
 * callback that the caller supplies. The static OpenUI overloads all lead to the seven-argument
 * one, which adds the dialog and stores its settings in static fields; Start later copies those
 * settings onto the input widget. Publishing checks for empty input and length, then closes the
 * dialog before calling the callback with the text.
 */
using UnityEngine;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Plat;

public class InputDialogUI : YxBaseUI {
    /// <summary>
    /// A value of 0 makes HasLimit false, so no length check runs and the counter label stays
    /// hidden.
    /// </summary>
    private const int INPUT_LIMIT_DEF = 0;  //默认不限制长度
    public UIInput input;

    public UILabel labClear;
    public UILabel labPublish;

    public UILabel lbLimit;

    /// <summary>
    /// These fields are shared by every instance: each OpenUI call overwrites them, and the dialog
    /// reads them only in Start, OnChangeValue and on publish.
    /// </summary>
    private static CallFunc callback;
    private static string strBtn;
    private static string hintWord;
    private static string initWord;
    private static int inputLimit;
    private static UIInput.Validation validation;

    private static bool canInputEmpty;  //能否输入空

    public static void OpenUI(CallFunc callback, string strBtn, int limit, string hintWord, string initWord, bool canEmpty) {
        OpenUI(callback, strBtn, limit, hintWord, initWord, UIInput.Validation.None, canEmpty);
    }

    public static void OpenUI(CallFunc callback, string strBtn, int limit, string hintWord, UIInput.Validation validation) {
        OpenUI(callback, strBtn, limit, hintWord, string.Empty, validation, false);
    }

    public static void OpenUI(CallFunc callback, string strBtn, int limit, string hintWord) {
        OpenUI(callback, strBtn, limit, hintWord, string.Empty, false);
    }

    public static void OpenUI(CallFunc callback, string hintWord, string initWord, UIInput.Validation validation) {
        OpenUI(callback, strBtn, INPUT_LIMIT_DEF, hintWord, initWord, validation, false);
    }

    public static void OpenUI(CallFunc callback, string strBtn, int limit, string hintWord, string initWord, UIInput.Validation validation, bool canEmpty) {
        UIParent.AddUIToLayer<InputDialogUI>(UILayerDef.TopLayer, false, null, null);
        InputDialogUI.callback = callback;
        InputDialogUI.strBtn = strBtn;
        InputDialogUI.hintWord = hintWord;
        InputDialogUI.initWord = initWord;
        // The raw limit passes through GetLimitWordLength, and the value it returns is what
        // HasLimit, the counter and the publish check all use.
        inputLimit = GameTool.GetLimitWordLength(limit);
        InputDialogUI.validation = validation;
        canInputEmpty = canEmpty;
    }

    void Start() {
        FreshLanguage();
        InitTxt();

        // A null hint or initial text is replaced with an empty string so the widget never
        // receives null.
        if (hintWord == null) hintWord = string.Empty;
        if (initWord == null) initWord = string.Empty;

        input.defaultText = hintWord;
        input.characterLimit = inputLimit;
        input.validation = validation;

        // Going through SetWord rather than setting the value directly also fills the counter
        // label for the initial text.
        SetWord(initWord);

        GameTool.SetActive(lbLimit.gameObject, HasLimit);
    }


    public override void FreshLanguage() {
        base.FreshLanguage();
        GameTool.SetInputFont(new UIInput[] { input });
        GameTool.SetUILabelFont(new UILabel[] { labClear, labPublish, lbLimit });
    }


    void InitTxt() {
        GameTool.SetUILabelText(labClear, LocalLang.CLEAR);

        // An empty button text falls back to the localized confirm text, and that fallback is
        // written back into the static field.
        if (GameTool.isEmpty(strBtn)) strBtn = LocalLang.CONFIRM;
        GameTool.SetUILabelText(labPublish, strBtn);
    }

    void Update() {

    }

    public void OnClose() {
        UIParent.RemoveUI<InputDialogUI>();
    }

    public void SetWord(string initWord) {
        input.value = initWord;
        OnChangeValue();
    }

    public void OnClear() {
        SetWord(string.Empty);
    }

    /// <summary>
    /// The checks run in order: empty input either publishes (when empty input is allowed) or
    /// alerts; non-empty input longer than inputLimit alerts with the limit; anything else
    /// publishes.
    /// </summary>
    public void OnPublish() {
        if (GameTool.isEmpty(input.value)) {
            if (canInputEmpty) {
                CallBack();
                return;
            }

            TipMgr.i.Alert(LocalLang.LACK_INPUT_HINT);
            return;
        }

        if (HasLimit && input.value.Length > inputLimit) {
            TipMgr.i.Alert(string.Format(LocalLang.INPUT_LIMIT_HINT, inputLimit));
            return;
        }

        CallBack();
    }

    private void CallBack() {
        OnClose();

        string value = input.value;

        if (callback != null) {
            callback(value);
        }
    }

    bool HasLimit {
        get {
            return inputLimit > 0;
        }
    }

    /// <summary>
    /// With inputLimit 20 and "hello" typed, the label reads "5/20"; with no limit the label is
    /// left untouched.
    /// </summary>
    public void OnChangeValue() {
        if (HasLimit) {
            lbLimit.text = input.value.Length + "/" + inputLimit;
        }
    }
}
