/*
 * Declares an ABaseLogic subclass whose only member is a constructor that calls the base
 * constructor, so it adds no behaviour.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Dto;

public class MagicalChestLogic : ABaseLogic
    {
        public MagicalChestLogic()
            : base()
        {
            
        }
    }
