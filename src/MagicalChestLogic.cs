using UnityEngine;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Com.Zalsafen.Common.Data.Configs;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Logic.Data;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Manager;
using com.zalsafen.helper;
using Client = com.zalsafen.helper.Client;
using com.zalsafen.pulgin.MachineHelper;
using Com.Zalsafen.Game.Dto;
using Instance = Com.Zalsafen.Game.Manager.MagicalChestMgr;

/// <summary>
/// Declared outside any namespace, and it sends no requests.
/// </summary>
public class MagicalChestLogic : ABaseLogic
    {
        public MagicalChestLogic()
            : base()
        {
            
        }
    }
