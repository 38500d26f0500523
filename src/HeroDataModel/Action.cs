/*
 * Describes one combat action as a ScriptableObject holding visuals, targeting, damage, buffs,
 * camera settings, requirements and costs. A per-hero flag combines with an optional use counter
 * to decide whether the action can be offered. For the counter, -1000 means it is not in use.
 * Helper methods build UI text from costs, stat requirements and target stat changes, taking
 * localized names from LocModule. Another helper checks a BattleHero's parameters against the
 * requirements.
 */
using System.Collections.Generic;
using HeroDataModel;
using System;
using UnityEngine;

namespace HeroDataModel
{
	public class Action : ScriptableObject, ICloneable {
		public int aStarz = 1;
		public string Name;
		public Sprite icon;

		public string tag;

		public string description;

		public bool ignore_gen_des = false;
		//<MAIN>
		//<section visual>
		public string Stance_name;
		public int Stance_ID;
		[Header("<<<MAIN>>>")]
		public string controllerName;
		public int AnimID;

		//<section mechanical>
		public ELEMENT ActionElement;
		public TargetSelection TargetsAvailable;
		public List<ParamRequirements> ChangeParamTarget = new List<ParamRequirements>();
		[Header("<<EFFECTS>>>")]
		public BodyPart CasterBodyPart;
		public BodyPart TargetBodyPart;

		//<VFX>
		//<sec proj>
		public GameObject Projectile;
		public GameObject CasterEffect;
		public bool CasterBound = false;
		public GameObject TargetEffect;
		public GameObject GlobalEffect;

		public GameObject PreDamageEffect;

		//<sec projeffect>
		public bool usesTrail = false;

		//<Timings>
		[Space(10)]
		public float DelayDamage;
		public float ProjSpeed;

		//<DAMAGE>
		[Header("<<DAMAGE>>>")]
		public ImpactType iType;
		public float Damage;
		public DMG_TYPE dmgType;
		public bool RemovesBuffs = false;
		public bool neverMiss = false;

		//<ADD_BUFFS>
		public List<Buff> AddBuff;
		[Header("<<STATES>>>")]
		public int LevelRequire;
		public bool isOpen;
		public int needLevel;

		//<CAMERA>
		[Header("<<<CAMS>>>")]
		public SpCams camBegin;
		public SpCams camTarget;

		//<CHANCE>
		public float camChance = 0.50f;

		//<ACTION_CONDITIONS>
		public List<ParamRequirements> paramRequirements = new List<ParamRequirements>();
		//<COST>
		[Header("<<<COST>>>")]
		public float EN_Cost;
		public float AP_Cost;
		public float HP_Cost;

		bool availableForThisHero = false;





		//Amount
		int amout = -1000; 



		/// <summary>
		/// True only when the flag is set and the counter is either unused or above zero, so Amount
		/// 0 makes it false even when flagged.
		/// </summary>
		public bool AvailableForThisHero { get => availableForThisHero && (Amount == -1000 ||  Amount > 0); set => availableForThisHero = value; }
		public int Amount { get => amout; set { amout = value; if(onUpdateAmount != null) onUpdateAmount(amout);} }

		public System.Action<int> onUpdateAmount;

		public bool IsUseAmount()
		{
			return amout != -1000;
		}
		public void ResetAmount()
		{
			// Writes the field directly, so onUpdateAmount is not raised on reset.
			amout = -1000;
		}
		//-General-
		public object Clone()
		{
			// Shallow copy: the clone shares the same lists, asset references and onUpdateAmount
			// delegate with the original.
			return this.MemberwiseClone();
		}
		public string GetEpApDes()
		{
			string endstr = String.Empty;
			// With EN_Cost 5 and AP_Cost 3 this yields "EP: 5, AP: 3"; zero or negative costs are
			// left out, and an empty string comes back when neither is positive.
			if(EN_Cost > 0)
			{
				endstr += "EP: " + EN_Cost;
			}
			if(EN_Cost > 0 && AP_Cost > 0)
			{
				endstr += ", ";
			}
			if (AP_Cost > 0)
			{
				endstr += "AP: " + AP_Cost;
			}
			
			return endstr;
		}
		public string GetGenDescription()
		{
            return LocModule.GetActionDescription(this);
		}
		public bool IsActionAvailable(BattleHero theHero)
		{
			// Each requirement is a minimum, and the first parameter below its value fails the
			// check; an empty list allows the action.
			foreach(ParamRequirements pr in paramRequirements)
			{
				if(theHero.GetParam(pr.paramName) < pr.paramValue)
				{
					return false;
				}
			}
			return true;
		}

		public string GenGetStatReqs()
        {
			string uidesStr = string.Empty;

            foreach (ParamRequirements pr in paramRequirements)
            {
				// Ep requirements are dropped from the text but still checked by
				// IsActionAvailable.
				if(pr.paramName == CharacterParams.Ep) continue;
				string uiUnit = LocModule.GetParamName(pr.paramName) + ": " + pr.paramValue.ToString();
                if (uidesStr != string.Empty)
                {
                    uidesStr += ", "+ uiUnit;
                }
                else
                    uidesStr = uiUnit;
                
				
			}
			return uidesStr;
        }
		public string GetStatChange()
        {
			string resultString = String.Empty;
			foreach (ParamRequirements pr in ChangeParamTarget)
			{
				string sign = string.Empty;

				// Only positive values get an explicit plus; negatives print their own minus and
				// zero gets no sign. Each entry starts with a space, so the result has a leading
				// space, e.g. " Name -2".
				if(pr.paramValue > 0)
				{
					sign = "+";
				}
				resultString += " " + LocModule.GetParamName(pr.paramName) + " " + sign + pr.paramValue;

			}
			return resultString;
        }

	}
}
