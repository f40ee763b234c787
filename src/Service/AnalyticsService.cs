/*
 * Sends gameplay analytics. Each public LogEvent* method turns a game action into named parameters
 * and forwards them through the private LogEvent, which appends account-wide defaults, builds a
 * dictionary, prefixes the event name and hands it to Unity Analytics as a custom event. Most
 * methods also report a flatter parallel event through AppVM.LogGaEvent, with a string label and a
 * numeric value. Several methods read the current game account from GameAccountService when they
 * are called, so the payload reflects account state at that moment. The shared helpers
 * LogEventFarm, LogEventCrew and LogEventShip keep the field layout the same across related event
 * families.
 */
using UnityEngine;


using Model;
using Model.Item;
using Model.Farm;
using Model.Selreza;
using Model.Game;

using ViewModel;

using System.Collections.Generic;



namespace Service
{
	public static class AnalyticsService
	{
		//event timestamp와 함께 날라가는 기본 정보
		public class P
		{
			/// <summary>
			/// P is a tagged value: ValueType picks which of ValueS, ValueL or ValueD holds the
			/// data, and LogEvent reads only that field.
			/// </summary>
			public enum value_type_enum { STRING, LONG, DOUBLE }
			public value_type_enum ValueType;
			public string Name;
			public string ValueS;
			public long ValueL;
			public double ValueD;
			public P(string name, string value) { Name=name; ValueType=value_type_enum.STRING; ValueS=value; }
			public P(string name, long value) { Name=name; ValueType=value_type_enum.LONG; ValueL=value; }
			public P(string name, double value) { Name=name; ValueType=value_type_enum.DOUBLE; ValueD=value; }
			/// <summary>
			/// Booleans have no tag of their own; they are stored as LONG, 1 for true and 0 for
			/// false, so a flag like is_gems arrives as a number.
			/// </summary>
			public P(string name, bool value) { Name=name; ValueType=value_type_enum.LONG; ValueL=value?1:0; }
		}

		/// <summary>
		/// LogEvent checks this before sending; it returns true, so every event that LogEvent
		/// builds is sent.
		/// </summary>
		public static bool isEnabled()
		{
			return true;
		}

		/// <summary>
		/// Builds and sends one custom event. Caller parameters come first in the merged array and
		/// the three defaults follow; the order does not change the result, because the payload
		/// becomes a dictionary.
		/// </summary>
		static void LogEvent(string eventName, params P[] _ps)
		{
			// Either account may be null; the defaults then fall back to an empty id and zero for
			// both the level and the purchase count.
			var s0 = GameAccountService.GetUsrAccount();
			var s1 = GameAccountService.GetUsrGameAccount();

			//여기서 로그마다 붙일 공통 파라메터들을 붙인다
			P[] defaults = new P[]{new P("uga_id", s0 == null ? string.Empty : s0.usrGameAccountId)
						, new P("player_level", (long)(s1 == null ? 0 : s1.level))
						, new P("iap_count", (long)(s1 == null ? 0 : s1.iapPackIds.Count))
			};
			
			//기본값 + 파라메터
			var _ps2 = new P[defaults.Length + _ps.Length];
			_ps.CopyTo(_ps2, 0);
			defaults.CopyTo(_ps2, _ps.Length);

			//dic을 만들자
			var ps = new Dictionary<string, object>();
			// Dictionary.Add throws on a repeated key, so parameter names must be unique within
			// one call, and callers must not reuse uga_id, player_level or iap_count.
			for(var i = 0; i<_ps2.Length; i++)
			{
				// Each entry boxes only the field that matches its tag: a STRING parameter keeps
				// its string, a LONG becomes a boxed long and a DOUBLE a boxed double.
				switch(_ps2[i].ValueType)
				{
				case P.value_type_enum.STRING: ps.Add(_ps2[i].Name, _ps2[i].ValueS); break;
				case P.value_type_enum.LONG: ps.Add(_ps2[i].Name, _ps2[i].ValueL); break;
				case P.value_type_enum.DOUBLE: ps.Add(_ps2[i].Name, _ps2[i].ValueD); break;
				}
			}

			// Every event name gets this prefix, so battle_start is sent as gp2_battle_start; the
			// parallel AppVM calls use the names without the prefix.
			eventName = "gp2_" + eventName;

			// analytics가 켜져있으면 send(dic)
			if (!isEnabled()) { return; }
			// Reached only when isEnabled returns true; the event carries the caller's values plus
			// the three defaults.
			UnityEngine.Analytics.Analytics.CustomEvent(eventName, ps);			
		}

		//========================================================================
		#region Event logging

		//---------------------------------
		//API 요청 에러
		public static void LogEventErrorApi(string name)
		{
			LogEvent("error_api", new P("name", name));
		}

		//---------------------------------
		//계정 생성
		public static void LogEventAccountCreate(string name, bool success)
		{
			// The custom event keeps success as a flag; the AppVM event encodes it as the value 1
			// or 0, with the name as label.
			LogEvent("account_create", new P("name", name), new P("success", success));
			AppVM.LogGaEvent("game", "account_create", name, success?1:0);
		}

		//---------------------------------
		//로그인 완료
		public static void LogEventLoginComplete(long time)
		{
			LogEvent("login_complete", new P("time", time));
			AppVM.LogGaEvent("game", "login_complete", string.Empty, time);
		}

		//---------------------------------
		//드로우랏 종료
		public static void LogEventDrawlotComplete(CfgDrawLot d, UsrRewardBundle b)
		{
			// Only the sizes of the reward bundle's lists are logged, not their contents; d, b and
			// both lists must be non-null.
			LogEvent("drawlot_complete", new P("drawlot_id", d.dataId), new P("consumable_count", (long)b.consumableList.Count), new P("item_count", (long)b.itemList.Count));
			AppVM.LogGaEvent("game", "drawlot_complete", d.dataId, 0);
		}
		
		
		//---------------------------------
		//배틀 스테이지 선택시
		public static void LogEventBattleSelect()
		{
			// This method and several below dereference the game account without a null check, so
			// they must run only after an account is loaded.
			var s0 = GameAccountService.GetUsrGameAccount();

			LogEvent("battle_select", new P("stage_id", s0.currentStageId));
			AppVM.LogGaEvent("battle_start", "select_stage", s0.currentStageId, 0);
		}

		//---------------------------------
		//배틀 시작
		public static void LogEventBattleStart(int power)
		{
			var s0 = GameAccountService.GetUsrGameAccount();

			// An empty currentStageId marks a PvP battle, and that branch reports pvpUsrStageId as
			// stage_id and adds opponent_id; any other stage id is logged as PvE.
			if(s0.currentStageId != string.Empty)
			{
				LogEvent("battle_start", new P("type", "space_pve"), new P("stage_id", s0.currentStageId), new P("power", (long)power));
				AppVM.LogGaEvent("battle_start", "space_pve", s0.currentStageId, power);
			}
			else
			{
				LogEvent("battle_start", new P("type", "space_pvp"), new P("stage_id", s0.pvpUsrStageId), new P("opponent_id", s0.pvpOpponentId), new P("power", (long)power));
				AppVM.LogGaEvent("battle_start", "space_pvp", s0.pvpUsrStageId, power);
			}
		}

		//---------------------------------
		//배틀 종료
		public static void LogEventBattleComplete(GameState gs)
		{
			var s0 = GameAccountService.GetUsrGameAccount();

			if(s0.currentStageId != string.Empty)
			{
				// win comes from comparing gs with Victory and is sent as 1 or 0, so any other
				// GameState counts as a loss.
				LogEvent("battle_complete", new P("type", "space_pve"), new P("win", gs == GameState.Victory), new P("stage_id", s0.currentStageId));
				AppVM.LogGaEvent("battle_complete", "space_pve", s0.currentStageId, gs == GameState.Victory ? 1 : 0);
			}
			else
			{
				LogEvent("battle_complete", new P("type", "space_pvp"), new P("win", gs == GameState.Victory), new P("stage_id", s0.pvpUsrStageId), new P("opponent_id", s0.pvpOpponentId));
				AppVM.LogGaEvent("battle_complete", "space_pvp", s0.pvpOpponentId, gs == GameState.Victory ? 1 : 0);
			}
		}

		//---------------------------------
		//범용 게임플레이
		static void LogEventFarm(string eventName, string id, string thingType, string cfgThingId, int level, string cfgConsumableId, int count, bool isGems)
		{
			// Shared layout for build, demolish and research events. The start and cancel wrappers
			// pass an empty consumable id and a zero count, while the progress, complete and
			// demolish wrappers pass the consumable spent.
			LogEvent(eventName, new P("id", id), new P("thing_type", thingType), new P("thing_id", cfgThingId), new P("level", (long)level), 
				new P("consumable_id", cfgConsumableId), new P("consumable_count", (long)count), new P("is_gems", isGems)
			);
			// The AppVM event uses the thing id as label and its level as value.
			AppVM.LogGaEvent("farm", eventName, cfgThingId, level);
		}
		
		//---------------------------------
		//repair 시작
		public static void LogEventRepairStart(bool isGems)
		{
			int b = 0;
			int c = 0;

			var s0 = GameAccountService.GetUsrGameAccount();
			// CountRepairing fills b and c by reference, starting from zero. If it finds 2 of one
			// and 3 of the other, the custom event gets b_count 2 and t_count 3, and the AppVM
			// value is 5.
			s0.CountRepairing(ref b, ref c);

			LogEvent("repair_start", new P("b_count", (long)b), new P("t_count", (long)c), new P("is_gems", isGems));
			AppVM.LogGaEvent("farm", "repair_start", string.Empty, b+c);
		}

		//---------------------------------
		//repair 종료
		public static void LogEventRepairComplete(int repairCount, string cfgConsumableId, int count, bool isGems)
		{
			// The AppVM value here is the consumable count, not repairCount.
			LogEvent("repair_complete", new P("count", (long)repairCount), new P("consumable_id", cfgConsumableId), new P("consumable_count", (long)count), new P("is_gems", isGems));
			AppVM.LogGaEvent("farm", "repair_complete", string.Empty, count);
		}

		//---------------------------------
		//빌드(건설)
		public static void LogEventBuildStart(UsrBuilding u, bool isGems) { LogEventFarm("build_start", u.id, u.thingType.ToString(), u.cfgThingId, u.level, string.Empty, 0, isGems); }
		
		//---------------------------------
		//철거
		public static void LogEventDemolishStart(UsrBuilding u, bool isGems) { LogEventFarm("demolish_start", u.id, u.thingType.ToString(), u.cfgThingId, u.level, string.Empty, 0, isGems); }

		//---------------------------------
		//연구 시작
		public static void LogEventResearchStart(UsrThing u, bool isGems) { LogEventFarm("research_start", u.id, u.thingType.ToString(), u.cfgThingId, u.level, string.Empty, 0, isGems); }
		
		//---------------------------------
		//빌드 종료
		public static void LogEventBuildComplete(UsrBuilding u, string cfgConsumableId, int count, bool isGems) { LogEventFarm("build_complete", u.id, u.thingType.ToString(), u.cfgThingId, u.level, cfgConsumableId, count, isGems); }
		
		//---------------------------------
		//철거 종료
		public static void LogEventDemolishComplete(UsrBuilding u, string cfgConsumableId, int count, bool isGems) { LogEventFarm("demolish_complete", u.id, u.thingType.ToString(), u.cfgThingId, u.level, cfgConsumableId, count, isGems); }
		
		//---------------------------------
		//연구 종료
		public static void LogEventResearchComplete(UsrThing u, string cfgConsumableId, int count, bool isGems) { LogEventFarm("research_complete", u.id, u.thingType.ToString(), u.cfgThingId, u.level, cfgConsumableId, count, isGems); }
		
		//---------------------------------
		//빌드 진행
		public static void LogEventBuildProgress(UsrBuilding u, string cfgConsumableId, int count, bool isGems) { LogEventFarm("build_progress", u.id, u.thingType.ToString(), u.cfgThingId, u.level, cfgConsumableId, count, isGems); }
		
		//---------------------------------
		//철거 진행
		public static void LogEventDemolishProgress(UsrBuilding u, string cfgConsumableId, int count, bool isGems) { LogEventFarm("demolish_progress", u.id, u.thingType.ToString(), u.cfgThingId, u.level, cfgConsumableId, count, isGems); }
		
		//---------------------------------
		//연구 진행
		public static void LogEventResearchProgress(UsrThing u, string cfgConsumableId, int count, bool isGems) { LogEventFarm("resarch_progress", u.id, u.thingType.ToString(), u.cfgThingId, u.level, cfgConsumableId, count, isGems); }

		//---------------------------------
		//빌드 취소
		public static void LogEventBuildCancel(UsrBuilding u) { LogEventFarm("build_cancel", u.id, u.thingType.ToString(), u.cfgThingId, u.level, string.Empty, 0, false); }
		
		//---------------------------------
		//연구 취소
		public static void LogEventResearchCancel(UsrThing u) { LogEventFarm("research_cancel", u.id, u.thingType.ToString(), u.cfgThingId, u.level, string.Empty, 0, false); }
		
		//---------------------------------
		//연구품 파괴
		public static void LogEventResearchDemolish(UsrThing u, string cfgConsumableId, int count, bool isGems) { LogEventFarm("research_demolish", u.id, u.thingType.ToString(), u.cfgThingId, u.level, cfgConsumableId, count, isGems); }
		
		//---------------------------------
		//플레이어 레벨 업
		public static void LogEventPlayerLevelUp()
		{
			var s0 = GameAccountService.GetUsrGameAccount();

			LogEvent("level_up", new P("type", "player_level"), new P("level", (long)s0.level));
			AppVM.LogGaEvent("game", "level_up", "player_level", s0.level);
		}

		//---------------------------------
		//승무원 레벨업 및 스타업
		static void LogEventCrew(string type, UsrEquipment u)
		{
			// Crew and ship level and star events share the level_up name with player level-ups,
			// and the type parameter tells them apart. u.character must be non-null for its name
			// to be read.
			LogEvent("level_up", new P("type", type), new P("thing_type", u.thingType.ToString()), new P("thing_id", u.cfgThingId), new P("name", u.character.name), new P("level", (long)u.level), new P("star", (long)u.star), new P("is_equipped", u.equipped));
			// The AppVM value follows the type: crew_level sends the level and any other type
			// sends the star, so a star-up of a level 10, 3-star crew member sends 3.
			AppVM.LogGaEvent("game", "level_up", type, type == "crew_level" ? u.level : u.star);
		}
		//---------------------------------
		//승무원 레벨 업
		public static void LogEventCrewLevelUp(UsrEquipment u) { LogEventCrew("crew_level", u); }
		//---------------------------------
		//승무원 스타 업
		public static void LogEventCrewStarUp(UsrEquipment u) { LogEventCrew("crew_star", u); }

		//---------------------------------
		//전투함 레벨업 및 스타업
		static void LogEventShip(string type, UsrShip u)
		{
			LogEvent("level_up", new P("type", type), new P("thing_type", u.thingType.ToString()), new P("thing_id", u.cfgThingId), new P("name", u.character.name), new P("level", (long)u.level), new P("star", (long)u.star), new P("is_equipped", u.equipped));
			// Same choice as for crews: ship_level sends the level and ship_star sends the star.
			AppVM.LogGaEvent("game", "level_up", type, type == "ship_level" ? u.level : u.star);
		}
		//---------------------------------
		//전투함 레벨 업
		public static void LogEventShipLevelUp(UsrShip u) { LogEventShip("ship_level", u); }
		//---------------------------------
		//전투함 스타 업
		public static void LogEventShipStarUp(UsrShip u) { LogEventShip("ship_star", u); }

		//---------------------------------
		//전투함 변신
		public static void LogEventShipTransform(string cfgRecipeId, int count)
		{
			LogEvent("ship_transform", new P("recipe_id", cfgRecipeId), new P("count", (long)count));
			AppVM.LogGaEvent("item", "transform", cfgRecipeId, count);
		}

		//---------------------------------
		//아이템 구매
		public static void LogEventItemBuy(string cfgThingId, int count)
		{
			LogEvent("item_buy", new P("thing_id", cfgThingId), new P("count", (long)count));
			AppVM.LogGaEvent("farm", "item_buy", cfgThingId, count);
		}

		//---------------------------------
		//아이템 소모
		public static void LogEventItemConsume(string cfgThingId, int count, bool byGems)
		{
			LogEvent("item_consume", new P("thing_id", cfgThingId), new P("count", (long)count), new P("is_gems", byGems));
			AppVM.LogGaEvent("farm", "item_consume", cfgThingId, count);
		}

		//---------------------------------
		//아이템 조합(forge 사용)
		public static void LogEventItemForge(string cfgRecipeId, int count)
		{
			LogEvent("item_forge", new P("recipe_id", cfgRecipeId), new P("count", (long)count));
			AppVM.LogGaEvent("farm", "item_forge", cfgRecipeId, count);
		}

		//---------------------------------
		//아이템 옵션 변경
		public static void LogEventItemMod(string[] cfgModifierIds)
		{
			P[] a = new P[cfgModifierIds.Length];
			// Each id gets an indexed key, cfgModiferId0, cfgModiferId1 and so on, which keeps the
			// keys unique for Dictionary.Add. An empty array sends only the defaults and the AppVM
			// value 0.
			for(var i=0;i<a.Length;i++) { a[i] = new P(string.Format("cfgModiferId{0}", i), cfgModifierIds[i]); }
			LogEvent("item_mod", a);
			AppVM.LogGaEvent("farm", "item_mod", string.Empty, a.Length);
		}

		//---------------------------------
		//스페셜 오퍼
		public static void LogEventSpecialOffer(string cfgOfferSeriesId)
		{
			LogEvent("item_offer", new P("series_id", cfgOfferSeriesId));
			AppVM.LogGaEvent("farm", "item_offer", cfgOfferSeriesId, 0);
		}
		
		//---------------------------------
		//빌드함 제작 시작
		public static void LogEventBuildShipStart(string cfgShipId, int count, bool isInstant)
		{
			LogEvent("build_ship_start", new P("ship_id", cfgShipId), new P("count", (long)count), new P("is_instant", isInstant));
			AppVM.LogGaEvent("farm", "build_ship_start", cfgShipId, count);
		}

		//---------------------------------
		//빌드함 제작 완료
		public static void LogEventBuildShipComplete(UsrBuilding u, string cfgConsumableId, int count, bool isGems)
		{
			// The ship id and count come from the building's production fields; the count argument
			// is reported only as consumable_count.
			LogEvent("build_ship_complete"
				, new P("thing_type", u.thingType.ToString()), new P("thing_id", u.cfgThingId), new P("ship_id", u.prodCfgId)
				, new P("count", (long)u.prodChosen), new P("consumable_id", cfgConsumableId), new P("consumable_count", (long)count), new P("is_gems", isGems));
			AppVM.LogGaEvent("farm", "build_ship_complete", u.prodCfgId, u.prodChosen);
		}

		//---------------------------------
		//파견 완료
		public static void LogEventFleetIncidentComplete(FleetType fleetType, string cfgConsumableId, int count, bool isGems)
		{
			string type = string.Empty;

			// Explore1 to Explore6 map to scouting and Mining1 to Mining6 to mining. Any other
			// fleet type leaves type empty, and that empty string also becomes the AppVM action.
			switch(fleetType)
			{
				case FleetType.Explore1:
				case FleetType.Explore2:
				case FleetType.Explore3:
				case FleetType.Explore4:
				case FleetType.Explore5:
				case FleetType.Explore6:
					type = "scouting"; break;
				case FleetType.Mining1:
				case FleetType.Mining2:
				case FleetType.Mining3:
				case FleetType.Mining4:
				case FleetType.Mining5:
				case FleetType.Mining6:
					type = "mining"; break;
			}

			LogEvent("fleet_incident_complete", new P("type", type), new P("consumable_id", cfgConsumableId), new P("consumable_count", (long)count), new P("is_gems", isGems));
			// The type string serves as the AppVM action, and the value is 1 when gems were used.
			AppVM.LogGaEvent("farm", type, string.Empty, isGems ? 1 : 0);
		}

		//---------------------------------
		//정찰 완료
		public static void LogEventScoutingComplete(string cfgConsumableId, int count, bool byGems)
		{
			// Explore1 stands in for every scouting fleet here, since all six Explore types map to
			// scouting.
			LogEventFleetIncidentComplete(FleetType.Explore1, cfgConsumableId, count, byGems);
		}

		//---------------------------------
		//인앱결제 시작
		public static void LogEventIapStart(string packageId)
		{
			LogEvent("iap_start", new P("package_id", packageId));
			// The AppVM value is fixed at 1 for both start and completion, and both use the
			// package id as label.
			AppVM.LogGaEvent("iap", "iap_start", packageId, 1);
		}

		//---------------------------------
		//인앱결제 완료
		public static void LogEventIapComplete(string packageId)
		{
			LogEvent("iap_complete", new P("package_id", packageId));
			AppVM.LogGaEvent("iap", "iap_complete", packageId, 1);
		}

		//---------------------------------
		//퀘스트 갱신
		public static void LogEventQuestRefresh(CfgRegularQuestSet s, bool isGems)
		{
			LogEvent("quest_refresh", new P("repo_id", s.repoId), new P("is_gems", isGems));
			AppVM.LogGaEvent("quest", "quest_refresh", s.repoId, isGems ? 1 : 0);
		}

		//---------------------------------
		//퀘스트 완료
		public static void LogEventQuestComplete(UsrQuest u)
		{
			// mandatory is a flag sent as 1 or 0; order is logged as a number and reused as the
			// AppVM value.
			LogEvent("quest_complete", new P("quest_id", u.cfgQuestId), new P("is_mandatory", u.mandatory), new P("order", (long)u.order));
			AppVM.LogGaEvent("quest", "quest_complete", u.cfgQuestId, u.order);
		}

		//---------------------------------
		//퀘스트 스킵
		public static void LogEventQuestSkip()
		{
			// No parameters of its own: the event carries only the three account defaults.
			LogEvent("quest_skip");
			AppVM.LogGaEvent("quest", "quest_skip", string.Empty, 0);
		}

		//---------------------------------
		//우주 이동(스테이지 이동)
		public static void LogEventAtlasTravel()
		{
			// The planet id is read when this runs, so the logged planet is whatever the account
			// holds at that moment.
			var s = GameAccountService.GetUsrGameAccount().currentPlanetId;

			LogEvent("atlas_travel", new P("planet_id", s));
			AppVM.LogGaEvent("game", "atlas_travel", s, 0);
		}

		//---------------------------------
		//PvP로그
		public static void LogEventPvpLog(bool isAttack)
		{
			var s0 = GameAccountService.GetUsrGameAccount();

			LogEvent("log_pvp", new P("is_attack", isAttack), new P("attack_count", (long)s0.shownAttackEvents.Count), new P("defend_count", (long)s0.shownDefendEvents.Count));
			// The label names the side and the value is the matching shown-event count, while the
			// custom event carries both counts.
			AppVM.LogGaEvent("log", "log_pvp", isAttack ? "attack" : "defend", isAttack ? s0.shownAttackEvents.Count : s0.shownDefendEvents.Count);
		}

		//---------------------------------
		//NEW MAIL
		public static void LogEventMailList(bool isNew)
		{
			var s0 = GameAccountService.GetUsrGameAccount();

			// Mail list and mail read events send the same four mailbox counts so they can be
			// compared; only the leading flag differs.
			LogEvent("mail_list", new P("is_new", isNew), new P("new_count", (long)s0.newMails), new P("shown_count", (long)s0.shownMails.Count), new P("read_count", (long)s0.readMailIds.Count), new P("unread_count", (long)s0.unreadMailIds.Count));
			AppVM.LogGaEvent("log", "mail_list", string.Empty, isNew ? 1 : 0);
		}

		//---------------------------------
		//메일 읽기
		public static void LogEventMailRead(bool isDelete)
		{
			var s0 = GameAccountService.GetUsrGameAccount();

			LogEvent("mail_read", new P("is_delete", isDelete), new P("new_count", (long)s0.newMails), new P("shown_count", (long)s0.shownMails.Count), new P("read_count", (long)s0.readMailIds.Count), new P("unread_count", (long)s0.unreadMailIds.Count));
			AppVM.LogGaEvent("log", "mail_read", string.Empty, isDelete ? 1 : 0);
		}

		#endregion
	}
}
