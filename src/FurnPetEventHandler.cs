/*
 * Handles taps on a pet that sits on furniture. Each tap first makes this pet the current one in
 * PetAICtrl.i and shows its data in the main UI's pets panel. It then picks an action by body
 * region and by the pet's current action type, but only while the current state is named
 * "on_furn". The head reacts to STAND, SIT and GET_DOWN, legs and feet to STAND and SIT, the body
 * to STAND and SIT, and hip and tail only to STAND; every other combination plays nothing.
 */
using System;

    public class FurnPetEventHandler : PetEventHandler
    {
        public FurnPetEventHandler() : base() { }

        public override void OnTap(NNPetAI ai, PetLocEnum loc)
        {
            base.OnTap(ai, loc);

            // Selection and the panel update happen before any state check, so tapping a pet in
            // any state still makes it current.
            PetAICtrl.i.CurrPetAI = ai;
            UIParent.GetUI<MainUI>().petsUI.dogData = ai.basePetScript.mPetData;
            switch (loc)
            {
                case PetLocEnum.Head:
                    // curPlayState and curPlayAction are read without null checks, so both must be
                    // set whenever a tap reaches this handler. A pet in any state other than
                    // "on_furn" is selected but plays no action.
                    if (ai.curPetAIParam.curPlayState.name == "on_furn")
                    {
                        switch (ai.curPetAIParam.curPlayAction.actionType)
                        {
                            case NEActionType.STAND:
                                // The integer Random.Range excludes its upper bound, so this gives
                                // 0 or 1 and each action plays about half the time.
                                if (UnityEngine.Random.Range(0, 2) == 0)
                                {
                                    NAIUtils.PlayAction(ai, "zl_shakehead");
                                }
                                else
                                {
                                    NAIUtils.PlayAction(ai, "zl_bark");//bark
                                }
                                break;
                            // A sitting pet barks with a different action from a standing one.
                            case NEActionType.SIT:
                                NAIUtils.PlayAction(ai, "dz_bark");//bark
                                break;
                            // GET_DOWN is handled only for head taps; lying down and tapped
                            // elsewhere, the pet does not react.
                            case NEActionType.GET_DOWN:
                                NAIUtils.PlayAction(ai, "px_tianpingmu");
                                break;
                        }
                    }
                    break;
                // Left leg and left foot share one reaction, mirrored by the right-side case
                // below.
                case PetLocEnum.LegL:
                case PetLocEnum.FootL:
                    if (ai.curPetAIParam.curPlayState.name == "on_furn")
                    {
                        switch (ai.curPetAIParam.curPlayAction.actionType)
                        {
                            case NEActionType.STAND:
                                NAIUtils.PlayAction(ai, "zl_shoutui_l");
                                break;
                            case NEActionType.SIT:
                                NAIUtils.PlayAction(ai, "dz_taishou_l");
                                break;
                        }
                    }
                    break;
                case PetLocEnum.LegR:
                case PetLocEnum.FootR:
                    if (ai.curPetAIParam.curPlayState.name == "on_furn")
                    {
                        switch (ai.curPetAIParam.curPlayAction.actionType)
                        {
                            case NEActionType.STAND:
                                NAIUtils.PlayAction(ai, "zl_shoutui_r");
                                break;
                            case NEActionType.SIT:
                                NAIUtils.PlayAction(ai, "dz_taishou_r");
                                break;
                        }
                    }
                    break;
                case PetLocEnum.Body:
                    if (ai.curPetAIParam.curPlayState.name == "on_furn")
                    {
                        switch (ai.curPetAIParam.curPlayAction.actionType)
                        {
                            case NEActionType.STAND:
                                NAIUtils.PlayAction(ai, "zl_bandun");
                                break;
                            case NEActionType.SIT:
                                // A tap on the body of a sitting pet picks the left or right
                                // variant at random, each about half the time.
                                if (UnityEngine.Random.Range(0, 2) == 0)
                                {
                                    NAIUtils.PlayAction(ai, "dz_htnbz_l");
                                }
                                else
                                {
                                    NAIUtils.PlayAction(ai, "dz_htnbz_r");
                                }
                                break;
                        }
                    }
                    break;
                // Hip and tail react only while standing.
                case PetLocEnum.Hip:
                    if (ai.curPetAIParam.curPlayState.name == "on_furn")
                    {
                        switch (ai.curPetAIParam.curPlayAction.actionType)
                        {
                            case NEActionType.STAND:
                                NAIUtils.PlayAction(ai, "zl_shakehip");
                                break;
                        }
                    }
                    break;
                case PetLocEnum.Tail:
                    if (ai.curPetAIParam.curPlayState.name == "on_furn")
                    {
                        switch (ai.curPetAIParam.curPlayAction.actionType)
                        {
                            case NEActionType.STAND:
                                NAIUtils.PlayAction(ai, "zl_zhuiweiba");
                                break;
                        }
                    }
                    break;
            }
        }
}
