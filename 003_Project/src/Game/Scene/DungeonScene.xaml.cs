/*
 * Runs one dungeon screen in WPF: player commands come from button clicks, and enemy turns are
 * played out automatically on timer ticks. Every command that costs a turn ends in PlayerTurnEnd.
 * That method applies healing, the abnormal-state countdown and the floor turn limit. When enemies
 * are present it hides the buttons and passes the turn to Enemy1. OnTick then steps
 * DungeonData.Instance.MovementTurnTarget through Enemy1 to Enemy4 and back to Player. All game
 * state lives in shared singletons (DungeonData.Instance, CharacterGroup, HasItemList.Instance,
 * EnemyEncountData.Instance), and DisplayUpdate redraws from them after each change. On game over
 * the save file is deleted; otherwise closing the game saves it.
 */
namespace Moe_Dun2.Game
{
    using System;
    using System.Windows.Controls;
    using System.Windows;
    using System.IO;
    using Moe_Dun2.API;
    using Moe_Dun2.Resource;
    using Moe_Dun2.Game.State;
    using Moe_Dun2.Game.Data;

    public sealed partial class DungeonScene : Scene {
        
        /// <summary>
        /// Set only by GameOver; once true it stops OnTick's automatic turns, item descriptions on
        /// selection, and saving on close.
        /// </summary>
        private bool isGameOver;
        private bool isAutoCommand;
        /// <summary>
        /// Counts ticks between automatic actions; OnTick resets it to 0 after each action, so one
        /// action happens every 16 ticks.
        /// </summary>
        private int autoCommandWait;
        /// <summary>
        /// When true, both button lists are hidden so the player cannot issue commands while
        /// enemies act or while the player is forced to skip turns.
        /// </summary>
        private bool IsAutoCommand {
            get {
                return this.isAutoCommand;
            }

            set {
                if (value) {
                    this.ButtonList1.Visibility = Visibility.Hidden;
                    this.ButtonList2.Visibility = Visibility.Hidden;
                } else {
                    this.ButtonList1.Visibility = Visibility.Visible;
                    this.ButtonList2.Visibility = Visibility.Visible;
                }
                
                this.isAutoCommand = value;
            }
        }

        private readonly ActionList actionList = new ActionList();
        /// <summary>
        /// EnemyEncountData is built first from the current dungeon because EncounterEnemies and
        /// OtherItemChange read its floor tables. If the saved turn belongs to an enemy, auto mode
        /// resumes at once; on the player's turn it starts only if the player cannot move.
        /// </summary>
        internal DungeonScene() {
            EnemyEncountData.Instance = new EnemyEncountData((int)DungeonData.Instance.DungeonID);

            this.InitializeComponent();
            this.EventSet();

            if (DungeonData.Instance.MovementTurnTarget == MovementTurnTarget.Player) {
                this.IsAutoCommand = CharacterGroup.Player.IsMovementStop;
            } else {
                this.IsAutoCommand = true;
            }

            this.DisplayUpdate();
        }

        private void EventSet() {
            // e.Source is the clicked child element, which EnemyTargetSelectMouseDownEvent
            // compares against each button to check only that one.
            this.EnemyTargetSelect.MouseLeftButtonDown += (sender, e) => 
                this.EnemyTargetSelectMouseDownEvent(e.Source);

            this.CommandButtonEventSet();
            this.ItemCommandButtonEventSet();
        }

        private void CommandButtonEventSet() {
            this.MoveButton.MouseLeftButtonDown += (sender, e) =>
                this.MoveButtonEvent();

            this.EscapeButton.MouseLeftButtonDown += (sender, e) =>
                this.EscapeButtonEvent();

            this.StopButton.MouseLeftButtonDown += (sender, e) =>
                this.StopButtonEvent();

            this.StopAndHealButton.MouseLeftButtonDown += (sender, e) =>
                this.StopAndHealButtonEvent();

            this.AttackButton.MouseLeftButtonDown += (sender, e) =>
                this.AttackButtonEvent();

            this.NextFloorMoveButton.MouseLeftButtonDown += (sender, e) =>
                this.NextFloorMoveButtonEvent();

            this.EnemyCheckButton.MouseLeftButtonDown += (sender, e) =>
                this.EnemyCheckButtonEvent();
        }

        /// <summary>
        /// Works only when every enemy slot is empty. The roll covers 0 to 100 (Next's upper bound
        /// is exclusive): 0–39 nothing, 40–69 an item, 70–79 an encounter, 80–100 stairs. For
        /// example, a roll of 75 calls EncounterEnemies. Every branch except stairs clears
        /// IsFindStairs, so stairs found earlier are lost on the next step.
        /// </summary>
        private void MoveButtonEvent() {
            var pc = CharacterGroup.Player;

            if (Array.TrueForAll(CharacterGroup.Enemies.Array, enemy => (enemy.IsNull))) {
                var str = pc.Name + "は前に進みました\n";

                var random = Randomizer.Instance.Next(0, 101);

                if (random < 40) {
                    DungeonData.Instance.IsFindStairs = false;
                    str += "何もなかった";
                } else if (random < 70) {
                    // HasItemCount is used as the slot to fill; when it reaches Length the
                    // inventory is full and the pickup is refused.
                    var index = Moe_Dun2.Game.State.HasItemList.Instance.HasItemCount;
                    // The roll is drawn over the number of ItemIDList names and then cast, so it
                    // maps 0..count-1 straight onto enum values.
                    var num = Randomizer.Instance.Next(0, Enum.GetNames(typeof(ItemIDList)).Length);
                    DungeonData.Instance.IsFindStairs = false;

                    if (index < Moe_Dun2.Game.State.HasItemList.Instance.Length) {
                        var item = Moe_Dun2.Game.State.HasItemList.Instance[index];

                        item.Get((ItemIDList)num);
                        // Turns an Other-type pickup into a floor-appropriate item; other types
                        // are left unchanged.
                        this.OtherItemChange(item);
                        str += item.Name + "を拾った\n";
                    } else {
                        str += "所持品がいっぱいで、アイテムを拾えなかった\n";
                    }
                } else if (random < 80) {
                    DungeonData.Instance.IsFindStairs = false;
                    str += "敵が現れた";
                    this.EncounterEnemies();
                } else {
                    DungeonData.Instance.IsFindStairs = true;
                    str += "階段を見つけた！";
                }

                this.MessageText.Text = str;
                // A successful step costs a turn; the blocked branch below does not call
                // PlayerTurnEnd, so it costs nothing.
                this.PlayerTurnEnd();
            } else {
                this.MessageText.Text = "敵がいて前に進めない\n";
            }
        }

        /// <summary>
        /// Only items of type Other are changed. While NowFloor is below the number of encounter
        /// tables the item becomes NormalGrass; from that floor on it becomes the current dungeon's
        /// OtherItem. For example, with 5 tables, floor 3 gives NormalGrass and floor 5 gives the
        /// dungeon's special item. NextFloorMoveButtonEvent treats holding any Other item as
        /// clearing the game.
        /// </summary>
        private void OtherItemChange(ItemState item) {
			var dd = DungeonData.Instance;
            var id = ItemIDList.Sword;

            if (item.ItemType == ItemType.Other) {
            	switch (dd.DungeonID) {
            		case DungeonID.Dungeon1:
            			id = ItemIDList.OtherItem1;
            			break;
					case DungeonID.Dungeon2:
						id = ItemIDList.OtherItem2;
						break;
					case DungeonID.Dungeon3:
						id = ItemIDList.OtherItem3;
						break;
					case DungeonID.Dungeon4:
						id = ItemIDList.OtherItem4;
						break;
					case DungeonID.Dungeon5:
						id = ItemIDList.OtherItem5;
						break;
					case DungeonID.Dungeon6:
						id = ItemIDList.OtherItem6;
						break;
				}

				if (dd.NowFloor < EnemyEncountData.Instance.Array.Count) {
					item.Get(ItemIDList.NormalGrass);
				} else {
					item.Get(id);
				}
        	}
		}

        /// <summary>
        /// The table index is NowFloor - 1, clamped to the last table, so floors past the table
        /// count reuse the last table (floor 7 with 5 tables uses index 4). The enemy count comes
        /// from the roll: 0–69 gives 1, 70–89 gives 2, 90–94 gives 3, 95–100 gives 4. Enemy slots
        /// are filled from 0 upward, each with a random pick from that floor's table.
        /// </summary>
        private void EncounterEnemies() {
        	int floor = DungeonData.Instance.NowFloor -1;
			int num = 0; 
        	int encount = Randomizer.Instance.Next(0, 101);

			if (floor > EnemyEncountData.Instance.Array.Count -1) {
				floor = EnemyEncountData.Instance.Array.Count -1;
			}

			if (encount < 70) { encount = 1; }
			else if (encount < 90) { encount = 2; }
			else if (encount < 95) { encount = 3; }
			else { encount = 4; }

				
			for(int i = 0; i < encount; i++){
				num = Randomizer.Instance.Next(0, EnemyEncountData.Instance.Array[floor].Array.Length);
		        CharacterGroup.Enemies[i].EnemyCall(EnemyEncountData.Instance.Array[floor].Array[num]);
			}			
        }

        /// <summary>
        /// With enemies present, a roll of 0–89 escapes. Before the slots are cleared, each listed
        /// ranged enemy type still able to act gets one parting attack. A failed escape only sets
        /// its message; the enemies then act through the automatic turn.
        /// </summary>
        private void EscapeButtonEvent() {
            var pc = CharacterGroup.Player;

            var str = "";
            
            if (Array.TrueForAll(CharacterGroup.Enemies.Array, enemy => (enemy.IsNull))) {
                str = pc.Name + "は逃げ出しようとしたけど\n敵はいなかった\n";
            } else {          
                if (Randomizer.Instance.Next(0, 101) < 90) {
                    foreach (var enemy in CharacterGroup.Enemies.Array) {
                        // Empty slots, enemies under SkillForget and stopped enemies get no
                        // parting shot.
                        if (enemy.IsNull
                            || enemy.Abnormal == CharacterAbnormal.SkillForget
                            || enemy.IsMovementStop) {
                            continue;
                        }

                        switch (enemy.IDEnum) {
                            case EnemyIDList.BowUser:
                            case EnemyIDList.RoboGirl:
                            case EnemyIDList.BowSoldier:
                            case EnemyIDList.LadyArmy:
                                str += this.actionList.CharaAttack(enemy, pc, false);
                                break;
                        }
                    }
        
                    // The attacks above must run before Init clears the slots, since they use
                    // those enemies.
                    CharacterGroup.Enemies.Init();
                    str += pc.Name + "は逃げ切れた\n";
                } else {
                    str = pc.Name + "は逃げ切れなかった\n";
                }
            }

            this.MessageText.Text = str;
            // After a successful escape no enemy remains, so PlayerTurnEnd does not switch to auto
            // mode.
            this.PlayerTurnEnd();
        }

        /// <summary>
        /// Waiting always costs a turn, with or without enemies.
        /// </summary>
        private void StopButtonEvent() {
            var pc = CharacterGroup.Player;

            var str = "";
            if (Array.TrueForAll(CharacterGroup.Enemies.Array, enemy => (enemy.IsNull))) {
                str = pc.Name + "はとりあえず待機している\n";
            } else {
                str = "敵がいるけど" + pc.Name + "は、とりあえず待機した\n";
            }

            this.MessageText.Text = str;
            this.PlayerTurnEnd();
        }

        /// <summary>
        /// Allowed only with no enemies. Each step runs the per-turn heal and abnormal countdown
        /// and lowers FloorLimit by exactly 1, until NowHp reaches RealMaxHp. It bypasses
        /// PlayerTurnEnd, so ring effects never fire while resting.
        /// </summary>
        private void StopAndHealButtonEvent() {
            var pc = CharacterGroup.Player;
            var dd = DungeonData.Instance;

            if (Array.TrueForAll(CharacterGroup.Enemies.Array, enemy => (enemy.IsNull))) {
	            if (pc.RealMaxHp == pc.RealNowHp) {
                    this.MessageText.Text = pc.Name + "は回復する必要はありません\n";
                } else {
	                while (pc.NowHp < pc.RealMaxHp) {
		                
		                Console.WriteLine(pc.AbnormalLimitTurn);
		                // Stops before resting could take the limit to 0. For example, with
		                // FloorLimit 3 two heals happen, FloorLimit is then 1, and the method
		                // returns with a warning.
		                if (dd.FloorLimit == 1) {
                			this.MessageText.Text = "残りターンが1になりました\nピンチです\n";
                			this.DisplayUpdate();
		                	return;
		                }
				        
						pc.NowHp += pc.GetAutoHealNumber();
			            pc.AbnormalLimitTurn -= 1;
			            // The abnormal state ends only when the counter lands exactly on 0.
			            if (pc.AbnormalLimitTurn == 0)
							pc.Abnormal = CharacterAbnormal.Not;
						dd.FloorLimit -= 1;
	                }
                    this.MessageText.Text = pc.Name + "は全回復しました\n";
                    this.DisplayUpdate();
                }
                
            } else {
                this.MessageText.Text = "敵がいます\n";
                this.DisplayUpdate();
            }
        }

        /// <summary>
        /// The target slot comes from GetEnemyTarget. If that slot is empty the attack finds
        /// nobody, yet the turn is still spent.
        /// </summary>
        private void AttackButtonEvent() {
			var pc = CharacterGroup.Player;

		    if (Array.TrueForAll(CharacterGroup.Enemies.Array, enemy => (enemy.IsNull))) {
		        this.MessageText.Text = pc.Name + "「とりあえず素振りの練習っと」\n";
		    } else {
		        var target = this.GetEnemyTarget();

		        if (!CharacterGroup.Enemies[target].IsNull) {		            
		            this.MessageText.Text = this.actionList.CharaAttack(pc, CharacterGroup.Enemies[target], false);
		        } else {
		            this.MessageText.Text = "しかし前方に敵はいなかった\n";
		        }
            }

		    this.PlayerTurnEnd();
		}

        /// <summary>
        /// Needs IsFindStairs. With no Other item held, the player descends. That runs 20 random
        /// pickups, resets FloorLimit to 1000 and clears the sleep-guard flag; the pickups pass
        /// through OtherItemChange before NowFloor is incremented, so they use the floor being
        /// left. With an Other item held, the game is cleared instead. No turn is spent either way.
        /// </summary>
        private void NextFloorMoveButtonEvent() {
            var pc = CharacterGroup.Player;
            var dd = DungeonData.Instance;
            
            if (dd.IsFindStairs) {
                if (!Array.Exists(Moe_Dun2.Game.State.HasItemList.Instance.Array, item => (item.ItemType == ItemType.Other))) {
                    var len = Enum.GetNames(typeof(ItemIDList)).Length;
                    
                    // Each pass fills the next free slot while one exists. For example, with 3
                    // free slots the first 3 passes add items and the other 17 find the inventory
                    // full.
                    for(int i = 0; i < 20; i++) {
	                    var index = Moe_Dun2.Game.State.HasItemList.Instance.HasItemCount;
	                    var num = Randomizer.Instance.Next(0, len);
	
	                    if (index < Moe_Dun2.Game.State.HasItemList.Instance.Length) {
	                        var item = Moe_Dun2.Game.State.HasItemList.Instance[index];
	
	                        item.Get((ItemIDList)num);
	                        OtherItemChange(item);
	                    }
					}
                    
                    dd.NowFloor += 1;
                    dd.IsFindStairs = false;
					dd.FloorLimit = 1000;
                    pc.IsUseSleepGuardItem = false;
					                    	
					this.MessageText.Text = pc.Name + "は階段を降りました\nいくつかアイテムを拾いました\n" +
                        "現在" + DungeonData.Instance.NowFloor + "階です\n";
                    this.DisplayUpdate();
					
                } else {
                    // GameOver disables the controls and deletes the save, then the clear message
                    // is shown.
                    this.GameOver();
                    this.MessageText.Text = "ゲームクリアです\nおめでとう\n\n";
                    this.MessageText.Text += "記念にスクリーンショットをとってね\nQキーで作れます(設定を変更していない場合)\n";
                }
            } else
                this.MessageText.Text = pc.Name + "の近くに階段がありません\n";
        }

        /// <summary>
        /// Lists slots left to right without spending a turn. Ghost and the ninja types appear as
        /// unknown unless stopped or under SkillForget, the same rule EnemyImageShow uses for
        /// drawing them.
        /// </summary>
        private void EnemyCheckButtonEvent() {
            var str = "左から順に\n";
            Array.ForEach(CharacterGroup.Enemies.Array,
                 enemy => {
                    if (!enemy.IsNull) {
                        switch (enemy.IDEnum) {
                            case EnemyIDList.Ghost:
                            case EnemyIDList.ApprenticeNinja:
                            case EnemyIDList.Ninja:
                            case EnemyIDList.MotherNinja:
                                if (enemy.IsMovementStop
                                    || enemy.Abnormal == CharacterAbnormal.SkillForget) {
                                    str += enemy.Name + "がいます\n";
                                } else {
                                    str += "何かがいます\n";
                                }
                                break;
                            default:
                                str += enemy.Name + "がいます\n";
                                break;
                        }
                    } else {
                        str += "敵はいません\n";
                    }
                });

            this.MessageText.Text = str;
        }

        /// <summary>
        /// The save file is deleted, and isGameOver makes OnGameClosing skip saving, so no save
        /// remains. The Preview handler tunnels, so any left click anywhere in the scene returns to
        /// TitleScene.
        /// </summary>
        private void GameOver() {
            this.isGameOver = true;
            this.ButtonList1.IsEnabled = false;
            this.ButtonList2.IsEnabled = false;
            this.EnemyTargetSelect.IsEnabled = false;
            File.Delete(SaveData.GetFileName(DungeonData.Instance.SaveDataID));

            this.PreviewMouseLeftButtonDown += (sender, e) =>
                Display.Instance.Scene = new TitleScene();
        }

        private void ItemCommandButtonEventSet() {
            this.HasItemList.SelectionChanged += (sender, e) =>
                this.HasItemListSelectEvent(e);

            this.ItemUseButton.MouseLeftButtonDown += (sender, e) =>
                this.ItemUseButtonEvent();

            this.ItemDeleteButton.MouseLeftButtonDown += (sender, e) =>
                this.ItemDeleteButtonEvent();

            this.ItemThrowButton.MouseLeftButtonDown += (sender, e) =>
                this.ItemThrowButtonEvent();

            this.ItemEquipButton.MouseLeftButtonDown += (sender, e) =>
                this.ItemEquipButtonEvent();

            this.ItemRemoveButton.MouseLeftButtonDown += (sender, e) =>
                this.ItemRemoveButtonEvent();
        }

        /// <summary>
        /// Needs a selected, non-empty slot. The enemy in the current target slot is passed even if
        /// that slot is empty, and the turn ends only when an item was used.
        /// </summary>
        private void ItemUseButtonEvent() {
            var pc = CharacterGroup.Player;
            var items = Moe_Dun2.Game.State.HasItemList.Instance;

            var index = HasItemList.SelectedIndex;

            if (index >= 0) {
                if (!items[index].IsNull) {
                    this.MessageText.Text = items[index].Use(pc, CharacterGroup.Enemies[this.GetEnemyTarget()]);
                    this.PlayerTurnEnd();
                } else {
                    this.MessageText.Text = pc.Name + "はアイテムを手に取っていない\n";
                }
            } else {
                this.MessageText.Text = pc.Name + "は何のアイテムを使うべきかわからない！\n";
            }
        }

        /// <summary>
        /// Like use: only discarding a real item ends the turn; discarding an empty slot or nothing
        /// costs no turn.
        /// </summary>
        private void ItemDeleteButtonEvent() {
            var pc = CharacterGroup.Player;
            var items = Moe_Dun2.Game.State.HasItemList.Instance;

            var index = HasItemList.SelectedIndex;

            if (index >= 0) {
                if (!items[index].IsNull) {
                    this.MessageText.Text = items[index].Delete(pc);
                    this.PlayerTurnEnd();
                } else {
                    this.MessageText.Text = pc.Name + "は空気をを捨てました\n";
                }
            } else {
                this.MessageText.Text = pc.Name + "は空気を捨てました\n";
            }
        }

        /// <summary>
        /// Throws at the current target slot; an empty selection costs no turn.
        /// </summary>
        private void ItemThrowButtonEvent() {
            var pc = CharacterGroup.Player;
            var items = Moe_Dun2.Game.State.HasItemList.Instance;

            var index = HasItemList.SelectedIndex;
            
            if (index >= 0) {
                if (!items[index].IsNull) {
                    this.MessageText.Text = items[index].Throw(pc, CharacterGroup.Enemies[this.GetEnemyTarget()]);
                    this.PlayerTurnEnd();
                    
                } else {
                    this.MessageText.Text = pc.Name + "は空気をを捨てました\n";
                }
            } else {
                this.MessageText.Text = pc.Name +  "は空気を捨てました\n";
            }
            
        }

        /// <summary>
        /// Equipping costs no turn; DisplayUpdate refreshes the E marker and the weapon and shield
        /// strength in the status text.
        /// </summary>
        private void ItemEquipButtonEvent() {
            if (HasItemList.SelectedIndex > -1) {
                var item = Moe_Dun2.Game.State.HasItemList.Instance[HasItemList.SelectedIndex];
                if (!item.IsNull) {
                    this.MessageText.Text = item.Equip(CharacterGroup.Player);
                    
                } else {
                    this.MessageText.Text = "空気を装備しました\n";
                }
                this.DisplayUpdate();
            }
        }

        /// <summary>
        /// The selected slot is passed to Remove without an IsNull check, and no turn is spent.
        /// </summary>
        private void ItemRemoveButtonEvent() {
            if (HasItemList.SelectedIndex > -1) {
                var item = Moe_Dun2.Game.State.HasItemList.Instance[HasItemList.SelectedIndex];
                this.MessageText.Text = item.Remove(CharacterGroup.Player);
                this.DisplayUpdate();
            }
        }

        /// <summary>
        /// Shows the selected item's description unless the game is over or auto mode is active. An
        /// empty ListBox has SelectedIndex -1, so that case is marked handled and no index is used.
        /// </summary>
        private void HasItemListSelectEvent(RoutedEventArgs e) {
            if (!this.isGameOver && !this.IsAutoCommand) {
                if (this.HasItemList.Items.Count == 0) {
                    e.Handled = true;
                } else {
                    var item = Moe_Dun2.Game.State.HasItemList.Instance[HasItemList.SelectedIndex];
                    if (!item.IsNull) {
				    	var str = "名前 " + item.Name + "\n";
				    	str += item.ItemTypeString + "\n\n" + item.Message;
                        this.MessageText.Text = str;
                    } else {
                        this.MessageText.Text = item.Message;
                    }
                }
            }
        }

        /// <summary>
        /// Acts like a radio group: every child button is unchecked except the one that was
        /// clicked.
        /// </summary>
        private void EnemyTargetSelectMouseDownEvent(object target) {
            var children = this.EnemyTargetSelect.Children;
            for (int i = 0; i < children.Count; i++) {
                var child = children[i] as CheckSelectButton;
                child.IsChecked = (child == target);
            }
        }

        /// <summary>
        /// Returns the last checked button's index, or 0 if none is checked. Under Confusion the
        /// choice is ignored and a random slot is returned, for example 0–3 with four buttons.
        /// </summary>
        private int GetEnemyTarget() {
            var num = 0;
            if (CharacterGroup.Player.Abnormal != CharacterAbnormal.Confusion) {
                for (int i = 0; i < this.EnemyTargetSelect.Children.Count; i++) {
                    if ((this.EnemyTargetSelect.Children[i] as CheckSelectButton).IsChecked) {
                        num = i;
                    }
                }
            } else {
                num = Randomizer.Instance.Next(0, this.EnemyTargetSelect.Children.Count);
            }

            return num;
        }

        /// <summary>
        /// Redraws enemy images, the item list and the status text from the shared state after
        /// sorting the inventory.
        /// </summary>
        private void DisplayUpdate() {
            Moe_Dun2.Game.State.HasItemList.Instance.Sort();
            this.EnemyImageShow();
            this.ResetHasItemList();
            this.ResetPlayerStateText();
        }

        /// <summary>
        /// Under the Question abnormal state the HP, power and guard values are shown as ???.
        /// </summary>
        private void ResetPlayerStateText() {
            var pc = CharacterGroup.Player;
            var dd = DungeonData.Instance;
            
            var str = "";
            str = "ダンジョン " + (int)dd.DungeonID + "\n";
            str += dd.NowFloor + "階\n"; 
            str += "残りターン " + dd.FloorLimit + "\n\n";

            str += "レベル　 " + pc.Lv + "\n";
            str += "名前　　 " + pc.Name + "\n";
            str += "状態異常 " + CharacterAbnormalAttribute.GetAttribute(pc.Abnormal).Name + "\n";
            if (pc.Abnormal == CharacterAbnormal.Question) {
                str += "最大HP 　???\n";
                str += "残りHP 　???\n";
                str += "力　　 　???\n";
                str += "守　　 　???\n\n";
            } else {
                str += "最大HP 　" + pc.RealMaxHp + "\n";
                str += "残りHP 　" + pc.RealNowHp + "\n";
                str += "力　　 　" + pc.RealPower + "\n";
                str += "守　　 　" + pc.RealGuard + "\n\n";
            }

            str += "経験値　　　 " + pc.Exp + "\n";
            str += "レベルUPまで " + pc.LevelUpNextExp + "\n\n";

            str += "武器の強さ " + pc.Weapon.PlusNumber + "\n";
            str += "防具の強さ " + pc.Shield.PlusNumber + "\n";
            
            this.PlayerStateView.Text = str;
        }

        /// <summary>
        /// Rows are added in slot order, so the ListBox's SelectedIndex maps directly to
        /// HasItemList.Instance, which the item buttons rely on. Equipped weapons, shields and
        /// rings get an "E " prefix. Books and wands show PlusNumber in brackets. Any other
        /// ItemType throws.
        /// </summary>
        private void ResetHasItemList() {
            this.HasItemList.Items.Clear();

            Moe_Dun2.Game.State.HasItemList.Instance.Sort();
            for (int i = 0; i < Moe_Dun2.Game.State.HasItemList.Instance.Length; i++) {
                var str = "";
                var item = Moe_Dun2.Game.State.HasItemList.Instance[i];

                switch (item.ItemType) {
                    case ItemType.Weapon:
                    case ItemType.Shield:
                        if (!item.IsEquip)
                            str = "  ";
                        else
                            str = "E ";
                        str = str + item.Name + " + " + item.PlusNumber;
                        break;

                    case ItemType.Ring:
                        if (!item.IsEquip)
                            str = "  ";
                        else
                            str = "E ";
                        str += item.Name;
                        break;

                    case ItemType.Book:
					case ItemType.Wand:
						str = item.Name + "[" + item.PlusNumber + "]";
						break;
						
					case ItemType.Expendable:
					case ItemType.Null:
					case ItemType.Other:
						str = item.Name;
						break;
						
                    default:
                        throw new InvalidOperationException();
                }
                this.HasItemList.Items.Add(str);
            }
        }

        private void EnemyImageShow() {
            var enemies = CharacterGroup.Enemies;
            for (int i = 0; i < enemies.Length; i++) {
                // EnemyImages children are matched to enemy slots by index, and each image is
                // looked up by the enemy's ID in BitmapList.Array.
                var child = this.EnemyImages.Children[i] as ImageViewer;

                if (!enemies[i].IsNull) {
                    switch (enemies[i].IDEnum) {
                        case EnemyIDList.Ghost:
                        case EnemyIDList.ApprenticeNinja:
                        case EnemyIDList.Ninja:
                        case EnemyIDList.MotherNinja:
                            if (enemies[i].IsMovementStop
                                || enemies[i].Abnormal == CharacterAbnormal.SkillForget) {
                                child.Source = BitmapList.Array[enemies[i].ID];
                            } else {
                                child.Source = null;
                            }
                            break;
                        default:
                            child.Source = BitmapList.Array[enemies[i].ID];
                            break;
                    }
                } else {
                    child.Source = null;
                }
            }
        }

        /// <summary>
        /// The common end step for commands that cost a turn. It heals, counts down the abnormal
        /// state and lowers FloorLimit by GetLimitTurnDownNumber. With no enemies, a stopped player
        /// keeps taking extra turns here at once until able to move.
        /// </summary>
        private void PlayerTurnEnd() {
            var pc = CharacterGroup.Player;
            var dd = DungeonData.Instance;
            
            pc.NowHp += pc.GetAutoHealNumber();
            pc.AbnormalLimitTurn -= 1;
            if (pc.AbnormalLimitTurn == 0)
                pc.Abnormal = CharacterAbnormal.Not;
            dd.FloorLimit -= pc.GetLimitTurnDownNumber();

            if (Array.TrueForAll(CharacterGroup.Enemies.Array, enemy => (enemy.IsNull))) {
                while (pc.IsMovementStop) {
                    pc.NowHp += pc.GetAutoHealNumber();
                    pc.AbnormalLimitTurn -= 1;
                    if (pc.AbnormalLimitTurn == 0)
                        pc.Abnormal = CharacterAbnormal.Not;

                    dd.FloorLimit -= pc.GetLimitTurnDownNumber();
                }
            }

			// Each ring effect fires on a roll of 81–100 and overwrites the message.
			if (pc.Ring.IsSometimesAtomic) {
				if (Randomizer.Instance.Next(0, 101) > 80) {
					this.MessageText.Text = pc.AtomicExplode();
				}
			}
				
			if (pc.Ring.IsSometimesExplosion) {
				if (Randomizer.Instance.Next(0, 101) > 80) {
					this.MessageText.Text = pc.Explode(pc);
				}
			}	
			
            // If any enemy slot is filled, the buttons are hidden and OnTick plays the enemies'
            // turns starting from slot 0.
            if (Array.Exists(CharacterGroup.Enemies.Array, enemy => enemy.IsNull == false)) {
                this.IsAutoCommand = true;
                DungeonData.Instance.MovementTurnTarget = MovementTurnTarget.Enemy1;
            }

            this.CheckGameOver();
            this.DisplayUpdate();
        }

        /// <summary>
        /// Ends the game when FloorLimit or RealNowHp is exactly 0, and returns true in that case.
        /// </summary>
        private bool CheckGameOver() {
            var dd = DungeonData.Instance;
            var pc = CharacterGroup.Player;

            if (dd.FloorLimit == 0 || pc.RealNowHp == 0) {
                this.GameOver();

                this.MessageText.Text = "残りターンか残りHPが0になった為、ゲームオーバーです\n";
                this.MessageText.Text += "左クリックでタイトルに戻ります\n";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Saves only while the game is running, since GameOver has already deleted the save file.
        /// </summary>
        protected override void OnGameClosing() {
            if (isGameOver == false) {
                SaveData.Save(DungeonData.Instance.SaveDataID);
            }
        }

        /// <summary>
        /// While auto mode is on, one action runs on every 16th tick. Player means a forced skip,
        /// and Enemy1–Enemy4 call EnemyPattern for slots 0–3. DisplayUpdate runs on every tick in
        /// auto mode, not only on action ticks.
        /// </summary>
        protected override void OnTick() {
            if (this.IsAutoCommand && !this.isGameOver) {
                this.autoCommandWait++;

                if (this.autoCommandWait > 15) {
                    var pc = CharacterGroup.Player;
                    var dd = DungeonData.Instance;
                    var str = ""; 

                    switch (dd.MovementTurnTarget) {
                        case MovementTurnTarget.Player:
                            str = pc.Name + "は動けない\n";
                            pc.NowHp += pc.GetAutoHealNumber();
                            pc.AbnormalLimitTurn -= 1;
                            if (pc.AbnormalLimitTurn == 0)
                                pc.Abnormal = CharacterAbnormal.Not;
                            dd.FloorLimit -= pc.GetLimitTurnDownNumber();
                            
                            // A forced skip always passes the turn to Enemy1, so the enemy round
                            // follows it.
                            dd.MovementTurnTarget = MovementTurnTarget.Enemy1;
                    
                            break;

                        case MovementTurnTarget.Enemy1:
                            str = this.actionList.EnemyPattern(0);

                            dd.MovementTurnTarget = MovementTurnTarget.Enemy2;

                            break;

                        case MovementTurnTarget.Enemy2:
                            str = this.actionList.EnemyPattern(1);

                            dd.MovementTurnTarget = MovementTurnTarget.Enemy3;
                            
                            break;

                        case MovementTurnTarget.Enemy3:
                            str = this.actionList.EnemyPattern(2);

                            dd.MovementTurnTarget = MovementTurnTarget.Enemy4;
                            
                            break;
                            
                        case MovementTurnTarget.Enemy4:
                            str = this.actionList.EnemyPattern(3);
                            
                            // IsJustCalled is cleared only after all four enemy slots have acted.
                            Array.ForEach(CharacterGroup.Enemies.Array,enemy =>{
                            	if (!enemy.IsNull) enemy.IsJustCalled = false;
                            });
                        
                            dd.MovementTurnTarget = MovementTurnTarget.Player;

                            // If the player is still stopped, auto mode stays on and the next
                            // action is another forced skip.
                            if (!pc.IsMovementStop) {
                                this.IsAutoCommand = false;
                            }

                            break;
                    }

                    this.autoCommandWait = 0;
                    this.MessageText.Text = str;

                    // Checked after each action; a game over sets isGameOver, which stops further
                    // automatic turns.
                    this.CheckGameOver();
                }
                this.DisplayUpdate();
            }
        }
    }
}
