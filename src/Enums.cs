// The game's enums. Where the scripts cast or compare a value by number, the order is theirs.
public enum PetType { none, nom, fox, kitten, rabbit, lemur, husky, piggy }
/// <summary>
/// Clock sets rain while it rains and otherwise takes ToD's morning, day, evening or night, so it
/// never sets none.
/// </summary>
public enum TimesofDay { none, morning, day, evening, night, rain }
/// <summary>
/// GladeScene marks picker entries with pet or lot_pet and gives its two markers food and care.
/// </summary>
public enum GUIButtonType { none, food, care, home_workers, home_orders, pet, lot_pet }
public enum LotCurrency { none, petcoins, real }
/// <summary>
/// CollectionLibrary saves this value as an int under collection_state_&lt;id&gt;, from ini 0 to
/// finish 4. Reordering the values changes the meaning of saved progress.
/// </summary>
public enum CollectionState { ini, pre_complete, complete, charging, finish }
public enum LotType { hat, glass, necklace, loot, prerecvisits, forest_shop, gift }
public enum LotSubType { none, special }
public enum ItemType { hat, glass, necklace, scarf, loot }
public enum ItemSubType { meat, fish, vegies, fruit, dessert, water, milk, chese, sashimi, game, game_active, game_brain, game_bmi, cleaning, wash, hairdress, therapy, grand_therapy, grand_beaty }
public enum ItemRarety { epick }
public enum CurrencyType { petcoins, acorns, crystals }
public enum CollectionRewardType { item }
public enum AchievementType { pet_feed, pet_sweet, pet_drink, pet_garbage }
public enum WorkerState { work, finish }
public enum NotifType { NONE, sweet, hunger, happy, clean, wash, day1, day2, day3, day7, day14, day21, day30 }
public enum SceneItemType { none, basic, no_head, head_croop, l_ear, r_ear, no_ear }
/// <summary>
/// Stage creates one child named "emo_" plus each value's name.
/// </summary>
public enum PetEmotions { happy100, happy80, happy60, happy40, happy20, sleep, eat }
public enum PetDirty { dirty_01, dirty_02, dirty_03, dirty_04, dirty_05 }
/// <summary>
/// Sound clips are added in this order, so a value's number is its clip index.
/// </summary>
public enum PetSound { pet_eat, pet_eat_fu, pet_drink, pet_clean, pet_wash, pet_egg_break, pet_egg_tap, pet_wake_up, scene_get_garbage }
/// <summary>
/// Bubble objects are named exactly after these values, and ComicsCreateEmo matches them by name.
/// </summary>
public enum ComicsType { none, emo_ok, emo_bad, emo_norm, emo_sun, emo_rain, emo_sleep, emo_game, emo_wash, emo_clean, emo_eat_meat, emo_eat_fish, emo_eat_fruit, emo_eat_vegan, emo_eat_water, emo_eat_sweet }
public enum LevelButtonState { open, close }
public enum MobRarity { common, uncommon, rare, ultrarare, epic, legend }
public enum MobElement { neutral, fire, water, thunder, life, earth, dark, candy }
public enum MobType { mob, pet }
public enum SkillType { none }
public enum GemType { none, fire, water, thunder, life, earth, dark, candy, sword, hp, defence, skull, destroy }
