/*
 * Converts text between colon-wrapped shortcodes and emoji strings using a built-in table. A
 * forward table maps each shortcode to its emoji string. A reverse table maps each emoji string
 * back to one shortcode, and it is derived from the forward table on first use. Emojify and
 * EmojifyRP find shortcode patterns with a regular expression and splice the forward value into
 * the text, while Unemojify walks the reverse table and replaces every emoji occurrence with its
 * shortcode. RandomEmoji builds a random character and passes it through Unemojify. Both tables
 * are static, built once, and shared by all callers; reading the reverse table reads the forward
 * table first, so call order does not matter.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Elnonia.EmojiAssist
{
	/// <summary>
	/// Every member is static and all state lives in the two lazily built tables, so an instance of
	/// this class carries nothing of its own.
	/// </summary>
	public class Shortcodes
	{
		/// <summary>
		/// Stays null until the ShortCodes getter first runs; after that it holds the same filled
		/// dictionary for the rest of the process.
		/// </summary>
		private static Dictionary<string, string> _shortCodes = null;

		/// <summary>
		/// Reverse lookup from emoji string to shortcode; null until the Emojis getter first runs,
		/// which also forces the forward table to be built.
		/// </summary>
		private static Dictionary<string, string> _emojis;

		/// <summary>
		/// Gives the shortcode for a random character when the reverse table knows that character;
		/// otherwise it gives the raw character. A fresh value is drawn on every read.
		/// </summary>
		public static string RandomEmoji
		{
			// Each read draws a new random number, so two reads of the property can differ.
			get
			{
				// Unity's integer Random.Range excludes its upper bound, so the code point falls
				// between 128512 and 128590 inclusive, which is 79 possible values. All of them
				// are above 0xFFFF, so ConvertFromUtf32 returns a two-char surrogate pair rather
				// than one char.
				string emoji = char.ConvertFromUtf32(UnityEngine.Random.Range(128512, 128591));
				// The input is a single two-char string, so Unemojify can only change it when a
				// reverse-table key equals exactly that pair; in that case the result is the
				// matching shortcode, and otherwise the pair is returned unchanged.
				return Unemojify(emoji);
			}
		}

		/// <summary>
		/// Forward table from shortcode to emoji string, built on first read and then reused by
		/// EmojiForCode and by the Emojis getter.
		/// </summary>
		private static Dictionary<string, string> ShortCodes
		{
			// Every conversion path reaches this getter, either directly or through Emojis, so the
			// table is built no later than the first conversion.
			get
			{
				// The null check is the only guard, so the dictionary is filled once and the same
				// instance is returned afterwards.
				if (_shortCodes == null)
				{
					// The collection initializer calls Add for each pair, so a duplicate key
					// throws ArgumentException on first access and breaks every method that reads
					// the table. A key can only be reached by Emojify if it fits the pattern
					// colon, then lowercase letters, digits, underscore, plus or hyphen, then
					// colon. Some entries, such as ":109:" and ":bowtie:", map to their own key
					// text and therefore convert to themselves. Several keys share one value, for
					// example ":poop:", ":shit:" and ":hankey:".
					_shortCodes = new Dictionary<string, string>
					{
						{ ":+1:", "\ud83d\udc4d" },
						{ ":-1:", "\ud83d\udc4e" },
						{ ":100:", "\ud83d\udcaf" },
						{ ":109:", ":109:" },
						{ ":1234:", "\ud83d\udd22" },
						{ ":8ball:", "\ud83c\udfb1" },
						{ ":a:", "\ud83c\udd70" },
						{ ":ab:", "\ud83c\udd8e" },
						{ ":abc:", "\ud83d\udd24" },
						{ ":abcd:", "\ud83d\udd21" },
						{ ":accept:", "\ud83c\ude51" },
						{ ":aerial_tramway:", "\ud83d\udea1" },
						{ ":airplane:", "✈" },
						{ ":alarm_clock:", "⏰" },
						{ ":alien:", "\ud83d\udc7d" },
						{ ":ambulance:", "\ud83d\ude91" },
						{ ":anchor:", "⚓" },
						{ ":angel:", "\ud83d\udc7c" },
						{ ":anger:", "\ud83d\udca2" },
						{ ":angry:", "\ud83d\ude20" },
						{ ":anguished:", "\ud83d\ude27" },
						{ ":ant:", "\ud83d\udc1c" },
						{ ":apple:", "\ud83c\udf4e" },
						{ ":aquarius:", "♒" },
						{ ":aries:", "♈" },
						{ ":arrow_backward:", "◀" },
						{ ":arrow_double_down:", "⏬" },
						{ ":arrow_double_up:", "⏫" },
						{ ":arrow_down:", "⬇" },
						{ ":arrow_down_small:", "\ud83d\udd3d" },
						{ ":arrow_forward:", "▶" },
						{ ":arrow_heading_down:", "⤵" },
						{ ":arrow_heading_up:", "⤴" },
						{ ":arrow_left:", "⬅" },
						{ ":arrow_lower_left:", "↙" },
						{ ":arrow_lower_right:", "↘" },
						{ ":arrow_right:", "➡" },
						{ ":arrow_right_hook:", "↪" },
						{ ":arrow_up:", "⬆" },
						{ ":arrow_up_down:", "↕" },
						{ ":arrow_up_small:", "\ud83d\udd3c" },
						{ ":arrow_upper_left:", "↖" },
						{ ":arrow_upper_right:", "↗" },
						{ ":arrows_clockwise:", "\ud83d\udd03" },
						{ ":arrows_counterclockwise:", "\ud83d\udd04" },
						{ ":art:", "\ud83c\udfa8" },
						{ ":articulated_lorry:", "\ud83d\ude9b" },
						{ ":astonished:", "\ud83d\ude32" },
						{ ":atm:", "\ud83c\udfe7" },
						{ ":b:", "\ud83c\udd71" },
						{ ":baby:", "\ud83d\udc76" },
						{ ":baby_bottle:", "\ud83c\udf7c" },
						{ ":baby_chick:", "\ud83d\udc24" },
						{ ":baby_symbol:", "\ud83d\udebc" },
						{ ":baggage_claim:", "\ud83d\udec4" },
						{ ":balloon:", "\ud83c\udf88" },
						{ ":ballot_box_with_check:", "☑" },
						{ ":bamboo:", "\ud83c\udf8d" },
						{ ":banana:", "\ud83c\udf4c" },
						{ ":bangbang:", "‼" },
						{ ":bank:", "\ud83c\udfe6" },
						{ ":bar_chart:", "\ud83d\udcca" },
						{ ":barber:", "\ud83d\udc88" },
						{ ":baseball:", "⚾" },
						{ ":basketball:", "\ud83c\udfc0" },
						{ ":bath:", "\ud83d\udec0" },
						{ ":bathtub:", "\ud83d\udec1" },
						{ ":battery:", "\ud83d\udd0b" },
						{ ":bear:", "\ud83d\udc3b" },
						{ ":bee:", "\ud83d\udc1d" },
						{ ":beer:", "\ud83c\udf7a" },
						{ ":beers:", "\ud83c\udf7b" },
						{ ":beetle:", "\ud83d\udc1e" },
						{ ":beginner:", "\ud83d\udd30" },
						{ ":bell:", "\ud83d\udd14" },
						{ ":bento:", "\ud83c\udf71" },
						{ ":bicyclist:", "\ud83d\udeb4" },
						{ ":bike:", "\ud83d\udeb2" },
						{ ":bikini:", "\ud83d\udc59" },
						{ ":bird:", "\ud83d\udc26" },
						{ ":birthday:", "\ud83c\udf82" },
						{ ":black_circle:", "⚫" },
						{ ":black_joker:", "\ud83c\udccf" },
						{ ":black_nib:", "✒" },
						{ ":black_square:", "◼" },
						{ ":black_square_button:", "\ud83d\udd32" },
						{ ":blossom:", "\ud83c\udf3c" },
						{ ":blowfish:", "\ud83d\udc21" },
						{ ":blue_book:", "\ud83d\udcd8" },
						{ ":blue_car:", "\ud83d\ude99" },
						{ ":blue_heart:", "\ud83d\udc99" },
						{ ":blush:", "\ud83d\ude0a" },
						{ ":boar:", "\ud83d\udc17" },
						{ ":boat:", "⛵" },
						{ ":bomb:", "\ud83d\udca3" },
						{ ":book:", "\ud83d\udcd6" },
						{ ":bookmark:", "\ud83d\udd16" },
						{ ":bookmark_tabs:", "\ud83d\udcd1" },
						{ ":books:", "\ud83d\udcda" },
						{ ":boom:", "\ud83d\udca5" },
						{ ":boot:", "\ud83d\udc62" },
						{ ":bouquet:", "\ud83d\udc90" },
						{ ":bow:", "\ud83d\ude47" },
						{ ":bowling:", "\ud83c\udfb3" },
						{ ":bowtie:", ":bowtie:" },
						{ ":boy:", "\ud83d\udc66" },
						{ ":bread:", "\ud83c\udf5e" },
						{ ":bride_with_veil:", "\ud83d\udc70" },
						{ ":bridge_at_night:", "\ud83c\udf09" },
						{ ":briefcase:", "\ud83d\udcbc" },
						{ ":broken_heart:", "\ud83d\udc94" },
						{ ":bug:", "\ud83d\udc1b" },
						{ ":bulb:", "\ud83d\udca1" },
						{ ":bullettrain_front:", "\ud83d\ude85" },
						{ ":bullettrain_side:", "\ud83d\ude84" },
						{ ":bus:", "\ud83d\ude8c" },
						{ ":busstop:", "\ud83d\ude8f" },
						{ ":bust_in_silhouette:", "\ud83d\udc64" },
						{ ":busts_in_silhouette:", "\ud83d\udc65" },
						{ ":cactus:", "\ud83c\udf35" },
						{ ":cake:", "\ud83c\udf70" },
						{ ":calendar:", "\ud83d\udcc6" },
						{ ":calling:", "\ud83d\udcf2" },
						{ ":camel:", "\ud83d\udc2b" },
						{ ":camera:", "\ud83d\udcf7" },
						{ ":cancer:", "♋" },
						{ ":candy:", "\ud83c\udf6c" },
						{ ":capital_abcd:", "\ud83d\udd20" },
						{ ":capricorn:", "♑" },
						{ ":car:", "\ud83d\ude97" },
						{ ":card_index:", "\ud83d\udcc7" },
						{ ":carousel_horse:", "\ud83c\udfa0" },
						{ ":cat:", "\ud83d\udc31" },
						{ ":cat2:", "\ud83d\udc08" },
						{ ":cd:", "\ud83d\udcbf" },
						{ ":chart:", "\ud83d\udcb9" },
						{ ":chart_with_downwards_trend:", "\ud83d\udcc9" },
						{ ":chart_with_upwards_trend:", "\ud83d\udcc8" },
						{ ":checkered_flag:", "\ud83c\udfc1" },
						{ ":cherries:", "\ud83c\udf52" },
						{ ":cherry_blossom:", "\ud83c\udf38" },
						{ ":chestnut:", "\ud83c\udf30" },
						{ ":chicken:", "\ud83d\udc14" },
						{ ":children_crossing:", "\ud83d\udeb8" },
						{ ":chocolate_bar:", "\ud83c\udf6b" },
						{ ":christmas_tree:", "\ud83c\udf84" },
						{ ":church:", "⛪" },
						{ ":cinema:", "\ud83c\udfa6" },
						{ ":circus_tent:", "\ud83c\udfaa" },
						{ ":city_sunrise:", "\ud83c\udf07" },
						{ ":city_sunset:", "\ud83c\udf06" },
						{ ":cl:", "\ud83c\udd91" },
						{ ":clap:", "\ud83d\udc4f" },
						{ ":clapper:", "\ud83c\udfac" },
						{ ":clipboard:", "\ud83d\udccb" },
						{ ":clock1:", "\ud83d\udd50" },
						{ ":clock10:", "\ud83d\udd59" },
						{ ":clock1030:", "\ud83d\udd65" },
						{ ":clock11:", "\ud83d\udd5a" },
						{ ":clock1130:", "\ud83d\udd66" },
						{ ":clock12:", "\ud83d\udd5b" },
						{ ":clock1230:", "\ud83d\udd67" },
						{ ":clock130:", "\ud83d\udd5c" },
						{ ":clock2:", "\ud83d\udd51" },
						{ ":clock230:", "\ud83d\udd5d" },
						{ ":clock3:", "\ud83d\udd52" },
						{ ":clock330:", "\ud83d\udd5e" },
						{ ":clock4:", "\ud83d\udd53" },
						{ ":clock430:", "\ud83d\udd5f" },
						{ ":clock5:", "\ud83d\udd54" },
						{ ":clock530:", "\ud83d\udd60" },
						{ ":clock6:", "\ud83d\udd55" },
						{ ":clock630:", "\ud83d\udd61" },
						{ ":clock7:", "\ud83d\udd56" },
						{ ":clock730:", "\ud83d\udd62" },
						{ ":clock8:", "\ud83d\udd57" },
						{ ":clock830:", "\ud83d\udd63" },
						{ ":clock9:", "\ud83d\udd58" },
						{ ":clock930:", "\ud83d\udd64" },
						{ ":closed_book:", "\ud83d\udcd5" },
						{ ":closed_lock_with_key:", "\ud83d\udd10" },
						{ ":closed_umbrella:", "\ud83c\udf02" },
						{ ":cloud:", "☁" },
						{ ":clubs:", "♣" },
						{ ":cn:", "\ud83c\udde8\ud83c\uddf3" },
						{ ":cocktail:", "\ud83c\udf78" },
						{ ":coffee:", "☕" },
						{ ":cold_sweat:", "\ud83d\ude30" },
						{ ":computer:", "\ud83d\udcbb" },
						{ ":confetti_ball:", "\ud83c\udf8a" },
						{ ":confounded:", "\ud83d\ude16" },
						{ ":confused:", "\ud83d\ude15" },
						{ ":congratulations:", "㊗" },
						{ ":construction:", "\ud83d\udea7" },
						{ ":construction_worker:", "\ud83d\udc77" },
						{ ":convenience_store:", "\ud83c\udfea" },
						{ ":cookie:", "\ud83c\udf6a" },
						{ ":cool:", "\ud83c\udd92" },
						{ ":cop:", "\ud83d\udc6e" },
						{ ":copyright:", "©" },
						{ ":corn:", "\ud83c\udf3d" },
						{ ":couple:", "\ud83d\udc6b" },
						{ ":couple_with_heart:", "\ud83d\udc91" },
						{ ":couplekiss:", "\ud83d\udc8f" },
						{ ":cow:", "\ud83d\udc2e" },
						{ ":cow2:", "\ud83d\udc04" },
						{ ":credit_card:", "\ud83d\udcb3" },
						{ ":crocodile:", "\ud83d\udc0a" },
						{ ":crossed_flags:", "\ud83c\udf8c" },
						{ ":crown:", "\ud83d\udc51" },
						{ ":cry:", "\ud83d\ude22" },
						{ ":crying_cat_face:", "\ud83d\ude3f" },
						{ ":crystal_ball:", "\ud83d\udd2e" },
						{ ":cupid:", "\ud83d\udc98" },
						{ ":curly_loop:", "➰" },
						{ ":currency_exchange:", "\ud83d\udcb1" },
						{ ":curry:", "\ud83c\udf5b" },
						{ ":custard:", "\ud83c\udf6e" },
						{ ":customs:", "\ud83d\udec3" },
						{ ":cyclone:", "\ud83c\udf00" },
						{ ":dancer:", "\ud83d\udc83" },
						{ ":dancers:", "\ud83d\udc6f" },
						{ ":dango:", "\ud83c\udf61" },
						{ ":dart:", "\ud83c\udfaf" },
						{ ":dash:", "\ud83d\udca8" },
						{ ":date:", "\ud83d\udcc5" },
						{ ":de:", "\ud83c\udde9\ud83c\uddea" },
						{ ":deciduous_tree:", "\ud83c\udf33" },
						{ ":department_store:", "\ud83c\udfec" },
						{ ":diamond_shape_with_a_dot_inside:", "\ud83d\udca0" },
						{ ":diamonds:", "♦" },
						{ ":disappointed:", "\ud83d\ude1e" },
						{ ":disappointed_relieved:", "\ud83d\ude25" },
						{ ":dizzy:", "\ud83d\udcab" },
						{ ":dizzy_face:", "\ud83d\ude35" },
						{ ":do_not_litter:", "\ud83d\udeaf" },
						{ ":dog:", "\ud83d\udc36" },
						{ ":dog2:", "\ud83d\udc15" },
						{ ":dollar:", "\ud83d\udcb5" },
						{ ":dolls:", "\ud83c\udf8e" },
						{ ":dolphin:", "\ud83d\udc2c" },
						{ ":door:", "\ud83d\udeaa" },
						{ ":doughnut:", "\ud83c\udf69" },
						{ ":dragon:", "\ud83d\udc09" },
						{ ":dragon_face:", "\ud83d\udc32" },
						{ ":dress:", "\ud83d\udc57" },
						{ ":dromedary_camel:", "\ud83d\udc2a" },
						{ ":droplet:", "\ud83d\udca7" },
						{ ":dvd:", "\ud83d\udcc0" },
						{ ":e-mail:", "\ud83d\udce7" },
						{ ":ear:", "\ud83d\udc42" },
						{ ":ear_of_rice:", "\ud83c\udf3e" },
						{ ":earth_africa:", "\ud83c\udf0d" },
						{ ":earth_americas:", "\ud83c\udf0e" },
						{ ":earth_asia:", "\ud83c\udf0f" },
						{ ":egg:", "\ud83c\udf73" },
						{ ":eggplant:", "\ud83c\udf46" },
						{ ":eight_pointed_black_star:", "✴" },
						{ ":eight_spoked_asterisk:", "✳" },
						{ ":electric_plug:", "\ud83d\udd0c" },
						{ ":elephant:", "\ud83d\udc18" },
						{ ":email:", "\ud83d\udce9" },
						{ ":end:", "\ud83d\udd1a" },
						{ ":envelope:", "✉" },
						{ ":es:", "\ud83c\uddea\ud83c\uddf8" },
						{ ":euro:", "\ud83d\udcb6" },
						{ ":european_castle:", "\ud83c\udff0" },
						{ ":european_post_office:", "\ud83c\udfe4" },
						{ ":evergreen_tree:", "\ud83c\udf32" },
						{ ":exclamation:", "❗" },
						{ ":expressionless:", "\ud83d\ude11" },
						{ ":eyeglasses:", "\ud83d\udc53" },
						{ ":eyes:", "\ud83d\udc40" },
						{ ":facepunch:", "\ud83d\udc4a" },
						{ ":factory:", "\ud83c\udfed" },
						{ ":fallen_leaf:", "\ud83c\udf42" },
						{ ":family:", "\ud83d\udc6a" },
						{ ":fast_forward:", "⏩" },
						{ ":fax:", "\ud83d\udce0" },
						{ ":fearful:", "\ud83d\ude28" },
						{ ":feelsgood:", ":feelsgood:" },
						{ ":feet:", "\ud83d\udc63" },
						{ ":ferris_wheel:", "\ud83c\udfa1" },
						{ ":file_folder:", "\ud83d\udcc1" },
						{ ":finnadie:", ":finnadie:" },
						{ ":fire:", "\ud83d\udd25" },
						{ ":fire_engine:", "\ud83d\ude92" },
						{ ":fireworks:", "\ud83c\udf86" },
						{ ":first_quarter_moon:", "\ud83c\udf13" },
						{ ":first_quarter_moon_with_face:", "\ud83c\udf1b" },
						{ ":fish:", "\ud83d\udc1f" },
						{ ":fish_cake:", "\ud83c\udf65" },
						{ ":fishing_pole_and_fish:", "\ud83c\udfa3" },
						{ ":fist:", "✊" },
						{ ":flags:", "\ud83c\udf8f" },
						{ ":flashlight:", "\ud83d\udd26" },
						{ ":floppy_disk:", "\ud83d\udcbe" },
						{ ":flower_playing_cards:", "\ud83c\udfb4" },
						{ ":flushed:", "\ud83d\ude33" },
						{ ":foggy:", "\ud83c\udf01" },
						{ ":football:", "\ud83c\udfc8" },
						{ ":fork_and_knife:", "\ud83c\udf74" },
						{ ":fountain:", "⛲" },
						{ ":four_leaf_clover:", "\ud83c\udf40" },
						{ ":fr:", "\ud83c\uddeb\ud83c\uddf7" },
						{ ":free:", "\ud83c\udd93" },
						{ ":fried_shrimp:", "\ud83c\udf64" },
						{ ":fries:", "\ud83c\udf5f" },
						{ ":frog:", "\ud83d\udc38" },
						{ ":frowning:", "\ud83d\ude26" },
						{ ":fuelpump:", "⛽" },
						{ ":full_moon:", "\ud83c\udf15" },
						{ ":full_moon_with_face:", "\ud83c\udf1d" },
						{ ":game_die:", "\ud83c\udfb2" },
						{ ":gb:", "\ud83c\uddec\ud83c\udde7" },
						{ ":gem:", "\ud83d\udc8e" },
						{ ":gemini:", "♊" },
						{ ":ghost:", "\ud83d\udc7b" },
						{ ":gift:", "\ud83c\udf81" },
						{ ":gift_heart:", "\ud83d\udc9d" },
						{ ":girl:", "\ud83d\udc67" },
						{ ":globe_with_meridians:", "\ud83c\udf10" },
						{ ":goat:", "\ud83d\udc10" },
						{ ":goberserk:", ":goberserk:" },
						{ ":godmode:", ":godmode:" },
						{ ":golf:", "⛳" },
						{ ":grapes:", "\ud83c\udf47" },
						{ ":green_apple:", "\ud83c\udf4f" },
						{ ":green_book:", "\ud83d\udcd7" },
						{ ":green_heart:", "\ud83d\udc9a" },
						{ ":grey_exclamation:", "❕" },
						{ ":grey_question:", "❔" },
						{ ":grimacing:", "\ud83d\ude2c" },
						{ ":grin:", "\ud83d\ude01" },
						{ ":grinning:", "\ud83d\ude00" },
						{ ":guardsman:", "\ud83d\udc82" },
						{ ":guitar:", "\ud83c\udfb8" },
						{ ":gun:", "\ud83d\udd2b" },
						{ ":haircut:", "\ud83d\udc87" },
						{ ":hamburger:", "\ud83c\udf54" },
						{ ":hammer:", "\ud83d\udd28" },
						{ ":hamster:", "\ud83d\udc39" },
						{ ":hand:", "✋" },
						{ ":handbag:", "\ud83d\udc5c" },
						{ ":hankey:", "\ud83d\udca9" },
						{ ":hatched_chick:", "\ud83d\udc25" },
						{ ":hatching_chick:", "\ud83d\udc23" },
						{ ":headphones:", "\ud83c\udfa7" },
						{ ":hear_no_evil:", "\ud83d\ude49" },
						{ ":heart:", "❤" },
						{ ":heart_decoration:", "\ud83d\udc9f" },
						{ ":heart_eyes:", "\ud83d\ude0d" },
						{ ":heart_eyes_cat:", "\ud83d\ude3b" },
						{ ":heartbeat:", "\ud83d\udc93" },
						{ ":heartpulse:", "\ud83d\udc97" },
						{ ":hearts:", "♥" },
						{ ":heavy_check_mark:", "✔" },
						{ ":heavy_division_sign:", "➗" },
						{ ":heavy_dollar_sign:", "\ud83d\udcb2" },
						{ ":heavy_exclamation_mark:", "❗" },
						{ ":heavy_minus_sign:", "➖" },
						{ ":heavy_multiplication_x:", "✖" },
						{ ":heavy_plus_sign:", "➕" },
						{ ":helicopter:", "\ud83d\ude81" },
						{ ":herb:", "\ud83c\udf3f" },
						{ ":hibiscus:", "\ud83c\udf3a" },
						{ ":high_brightness:", "\ud83d\udd06" },
						{ ":high_heel:", "\ud83d\udc60" },
						{ ":hocho:", "\ud83d\udd2a" },
						{ ":honey_pot:", "\ud83c\udf6f" },
						{ ":honeybee:", "\ud83d\udc1d" },
						{ ":horse:", "\ud83d\udc34" },
						{ ":horse_racing:", "\ud83c\udfc7" },
						{ ":hospital:", "\ud83c\udfe5" },
						{ ":hotel:", "\ud83c\udfe8" },
						{ ":hotsprings:", "♨" },
						{ ":hourglass:", "⌛" },
						{ ":hourglass_flowing_sand:", "⏳" },
						{ ":house:", "\ud83c\udfe0" },
						{ ":house_with_garden:", "\ud83c\udfe1" },
						{ ":hurtrealbad:", ":hurtrealbad:" },
						{ ":hushed:", "\ud83d\ude2f" },
						{ ":ice_cream:", "\ud83c\udf68" },
						{ ":icecream:", "\ud83c\udf66" },
						{ ":id:", "\ud83c\udd94" },
						{ ":ideograph_advantage:", "\ud83c\ude50" },
						{ ":imp:", "\ud83d\udc7f" },
						{ ":inbox_tray:", "\ud83d\udce5" },
						{ ":incoming_envelope:", "\ud83d\udce8" },
						{ ":information_desk_person:", "\ud83d\udc81" },
						{ ":information_source:", "ℹ" },
						{ ":innocent:", "\ud83d\ude07" },
						{ ":interrobang:", "⁉" },
						{ ":iphone:", "\ud83d\udcf1" },
						{ ":it:", "\ud83c\uddee\ud83c\uddf9" },
						{ ":izakaya_lantern:", "\ud83c\udfee" },
						{ ":jack_o_lantern:", "\ud83c\udf83" },
						{ ":japan:", "\ud83d\uddfe" },
						{ ":japanese_castle:", "\ud83c\udfef" },
						{ ":japanese_goblin:", "\ud83d\udc7a" },
						{ ":japanese_ogre:", "\ud83d\udc79" },
						{ ":jeans:", "\ud83d\udc56" },
						{ ":joy:", "\ud83d\ude02" },
						{ ":joy_cat:", "\ud83d\ude39" },
						{ ":jp:", "\ud83c\uddef\ud83c\uddf5" },
						{ ":key:", "\ud83d\udd11" },
						{ ":keycap_ten:", "\ud83d\udd1f" },
						{ ":kimono:", "\ud83d\udc58" },
						{ ":kiss:", "\ud83d\udc8b" },
						{ ":kissing:", "\ud83d\ude17" },
						{ ":kissing_cat:", "\ud83d\ude3d" },
						{ ":kissing_closed_eyes:", "\ud83d\ude1a" },
						{ ":kissing_face:", "\ud83d\ude1a" },
						{ ":kissing_heart:", "\ud83d\ude18" },
						{ ":kissing_smiling_eyes:", "\ud83d\ude19" },
						{ ":koala:", "\ud83d\udc28" },
						{ ":koko:", "\ud83c\ude01" },
						{ ":kr:", "\ud83c\uddf0\ud83c\uddf7" },
						{ ":large_blue_circle:", "\ud83d\udd35" },
						{ ":large_blue_diamond:", "\ud83d\udd37" },
						{ ":large_orange_diamond:", "\ud83d\udd36" },
						{ ":last_quarter_moon:", "\ud83c\udf17" },
						{ ":last_quarter_moon_with_face:", "\ud83c\udf1c" },
						{ ":laughing:", "\ud83d\ude06" },
						{ ":leaves:", "\ud83c\udf43" },
						{ ":ledger:", "\ud83d\udcd2" },
						{ ":left_luggage:", "\ud83d\udec5" },
						{ ":left_right_arrow:", "↔" },
						{ ":leftwards_arrow_with_hook:", "↩" },
						{ ":lemon:", "\ud83c\udf4b" },
						{ ":leo:", "♌" },
						{ ":leopard:", "\ud83d\udc06" },
						{ ":libra:", "♎" },
						{ ":light_rail:", "\ud83d\ude88" },
						{ ":link:", "\ud83d\udd17" },
						{ ":lips:", "\ud83d\udc44" },
						{ ":lipstick:", "\ud83d\udc84" },
						{ ":lock:", "\ud83d\udd12" },
						{ ":lock_with_ink_pen:", "\ud83d\udd0f" },
						{ ":lollipop:", "\ud83c\udf6d" },
						{ ":loop:", "➿" },
						{ ":loudspeaker:", "\ud83d\udce2" },
						{ ":love_hotel:", "\ud83c\udfe9" },
						{ ":love_letter:", "\ud83d\udc8c" },
						{ ":low_brightness:", "\ud83d\udd05" },
						{ ":m:", "Ⓜ" },
						{ ":mag:", "\ud83d\udd0d" },
						{ ":mag_right:", "\ud83d\udd0e" },
						{ ":mahjong:", "\ud83c\udc04" },
						{ ":mailbox:", "\ud83d\udceb" },
						{ ":mailbox_closed:", "\ud83d\udcea" },
						{ ":mailbox_with_mail:", "\ud83d\udcec" },
						{ ":mailbox_with_no_mail:", "\ud83d\udced" },
						{ ":man:", "\ud83d\udc68" },
						{ ":man_with_gua_pi_mao:", "\ud83d\udc72" },
						{ ":man_with_turban:", "\ud83d\udc73" },
						{ ":mans_shoe:", "\ud83d\udc5e" },
						{ ":maple_leaf:", "\ud83c\udf41" },
						{ ":mask:", "\ud83d\ude37" },
						{ ":massage:", "\ud83d\udc86" },
						{ ":meat_on_bone:", "\ud83c\udf56" },
						{ ":mega:", "\ud83d\udce3" },
						{ ":melon:", "\ud83c\udf48" },
						{ ":memo:", "\ud83d\udcdd" },
						{ ":mens:", "\ud83d\udeb9" },
						{ ":metal:", ":metal:" },
						{ ":metro:", "\ud83d\ude87" },
						{ ":microphone:", "\ud83c\udfa4" },
						{ ":microscope:", "\ud83d\udd2c" },
						{ ":milky_way:", "\ud83c\udf0c" },
						{ ":minibus:", "\ud83d\ude90" },
						{ ":minidisc:", "\ud83d\udcbd" },
						{ ":mobile_phone_off:", "\ud83d\udcf4" },
						{ ":money_with_wings:", "\ud83d\udcb8" },
						{ ":moneybag:", "\ud83d\udcb0" },
						{ ":monkey:", "\ud83d\udc12" },
						{ ":monkey_face:", "\ud83d\udc35" },
						{ ":monorail:", "\ud83d\ude9d" },
						{ ":moon:", "\ud83c\udf19" },
						{ ":mortar_board:", "\ud83c\udf93" },
						{ ":mount_fuji:", "\ud83d\uddfb" },
						{ ":mountain_bicyclist:", "\ud83d\udeb5" },
						{ ":mountain_cableway:", "\ud83d\udea0" },
						{ ":mountain_railway:", "\ud83d\ude9e" },
						{ ":mouse:", "\ud83d\udc2d" },
						{ ":mouse2:", "\ud83d\udc01" },
						{ ":movie_camera:", "\ud83c\udfa5" },
						{ ":moyai:", "\ud83d\uddff" },
						{ ":muscle:", "\ud83d\udcaa" },
						{ ":mushroom:", "\ud83c\udf44" },
						{ ":musical_keyboard:", "\ud83c\udfb9" },
						{ ":musical_note:", "\ud83c\udfb5" },
						{ ":musical_score:", "\ud83c\udfbc" },
						{ ":mute:", "\ud83d\udd07" },
						{ ":nail_care:", "\ud83d\udc85" },
						{ ":name_badge:", "\ud83d\udcdb" },
						{ ":neckbeard:", ":neckbeard:" },
						{ ":necktie:", "\ud83d\udc54" },
						{ ":negative_squared_cross_mark:", "❎" },
						{ ":neutral_face:", "\ud83d\ude10" },
						{ ":new:", "\ud83c\udd95" },
						{ ":new_moon:", "\ud83c\udf11" },
						{ ":new_moon_with_face:", "\ud83c\udf1a" },
						{ ":newspaper:", "\ud83d\udcf0" },
						{ ":ng:", "\ud83c\udd96" },
						{ ":no_bell:", "\ud83d\udd15" },
						{ ":no_bicycles:", "\ud83d\udeb3" },
						{ ":no_entry:", "⛔" },
						{ ":no_entry_sign:", "\ud83d\udeab" },
						{ ":no_good:", "\ud83d\ude45" },
						{ ":no_mobile_phones:", "\ud83d\udcf5" },
						{ ":no_mouth:", "\ud83d\ude36" },
						{ ":no_pedestrians:", "\ud83d\udeb7" },
						{ ":no_smoking:", "\ud83d\udead" },
						{ ":non-potable_water:", "\ud83d\udeb1" },
						{ ":nose:", "\ud83d\udc43" },
						{ ":notebook:", "\ud83d\udcd3" },
						{ ":notebook_with_decorative_cover:", "\ud83d\udcd4" },
						{ ":notes:", "\ud83c\udfb6" },
						{ ":nut_and_bolt:", "\ud83d\udd29" },
						{ ":o:", "⭕" },
						{ ":o2:", "\ud83c\udd7e" },
						{ ":ocean:", "\ud83c\udf0a" },
						{ ":octocat:", ":octocat:" },
						{ ":octopus:", "\ud83d\udc19" },
						{ ":oden:", "\ud83c\udf62" },
						{ ":office:", "\ud83c\udfe2" },
						{ ":ok:", "\ud83c\udd97" },
						{ ":ok_hand:", "\ud83d\udc4c" },
						{ ":ok_woman:", "\ud83d\ude46" },
						{ ":older_man:", "\ud83d\udc74" },
						{ ":older_woman:", "\ud83d\udc75" },
						{ ":on:", "\ud83d\udd1b" },
						{ ":oncoming_automobile:", "\ud83d\ude98" },
						{ ":oncoming_bus:", "\ud83d\ude8d" },
						{ ":oncoming_police_car:", "\ud83d\ude94" },
						{ ":oncoming_taxi:", "\ud83d\ude96" },
						{ ":open_file_folder:", "\ud83d\udcc2" },
						{ ":open_hands:", "\ud83d\udc50" },
						{ ":open_mouth:", "\ud83d\ude2e" },
						{ ":ophiuchus:", "⛎" },
						{ ":orange_book:", "\ud83d\udcd9" },
						{ ":outbox_tray:", "\ud83d\udce4" },
						{ ":ox:", "\ud83d\udc02" },
						{ ":page_facing_up:", "\ud83d\udcc4" },
						{ ":page_with_curl:", "\ud83d\udcc3" },
						{ ":pager:", "\ud83d\udcdf" },
						{ ":palm_tree:", "\ud83c\udf34" },
						{ ":panda_face:", "\ud83d\udc3c" },
						{ ":paperclip:", "\ud83d\udcce" },
						{ ":parking:", "\ud83c\udd7f" },
						{ ":part_alternation_mark:", "〽" },
						{ ":partly_sunny:", "⛅" },
						{ ":passport_control:", "\ud83d\udec2" },
						{ ":paw_prints:", "\ud83d\udc3e" },
						{ ":peach:", "\ud83c\udf51" },
						{ ":pear:", "\ud83c\udf50" },
						{ ":pencil:", "\ud83d\udcdd" },
						{ ":pencil2:", "✏" },
						{ ":penguin:", "\ud83d\udc27" },
						{ ":pensive:", "\ud83d\ude14" },
						{ ":performing_arts:", "\ud83c\udfad" },
						{ ":persevere:", "\ud83d\ude23" },
						{ ":person_frowning:", "\ud83d\ude4d" },
						{ ":person_with_blond_hair:", "\ud83d\udc71" },
						{ ":person_with_pouting_face:", "\ud83d\ude4e" },
						{ ":phone:", "☎" },
						{ ":pig:", "\ud83d\udc37" },
						{ ":pig2:", "\ud83d\udc16" },
						{ ":pig_nose:", "\ud83d\udc3d" },
						{ ":pill:", "\ud83d\udc8a" },
						{ ":pineapple:", "\ud83c\udf4d" },
						{ ":pisces:", "♓" },
						{ ":pizza:", "\ud83c\udf55" },
						{ ":point_down:", "\ud83d\udc47" },
						{ ":point_left:", "\ud83d\udc48" },
						{ ":point_right:", "\ud83d\udc49" },
						{ ":point_up:", "☝" },
						{ ":point_up_2:", "\ud83d\udc46" },
						{ ":police_car:", "\ud83d\ude93" },
						{ ":poodle:", "\ud83d\udc29" },
						{ ":poop:", "\ud83d\udca9" },
						{ ":post_office:", "\ud83c\udfe3" },
						{ ":postal_horn:", "\ud83d\udcef" },
						{ ":postbox:", "\ud83d\udcee" },
						{ ":potable_water:", "\ud83d\udeb0" },
						{ ":pouch:", "\ud83d\udc5d" },
						{ ":poultry_leg:", "\ud83c\udf57" },
						{ ":pound:", "\ud83d\udcb7" },
						{ ":pouting_cat:", "\ud83d\ude3e" },
						{ ":pray:", "\ud83d\ude4f" },
						{ ":princess:", "\ud83d\udc78" },
						{ ":punch:", "\ud83d\udc4a" },
						{ ":purple_heart:", "\ud83d\udc9c" },
						{ ":purse:", "\ud83d\udc5b" },
						{ ":pushpin:", "\ud83d\udccc" },
						{ ":put_litter_in_its_place:", "\ud83d\udeae" },
						{ ":question:", "❓" },
						{ ":rabbit:", "\ud83d\udc30" },
						{ ":rabbit2:", "\ud83d\udc07" },
						{ ":racehorse:", "\ud83d\udc0e" },
						{ ":radio:", "\ud83d\udcfb" },
						{ ":radio_button:", "\ud83d\udd18" },
						{ ":rage:", "\ud83d\ude21" },
						{ ":rage1:", ":rage1:" },
						{ ":rage2:", ":rage2:" },
						{ ":rage3:", ":rage3:" },
						{ ":rage4:", ":rage4:" },
						{ ":railway_car:", "\ud83d\ude83" },
						{ ":rainbow:", "\ud83c\udf08" },
						{ ":raised_hand:", "✋" },
						{ ":raised_hands:", "\ud83d\ude4c" },
						{ ":raising_hand:", "\ud83d\ude4b" },
						{ ":ram:", "\ud83d\udc0f" },
						{ ":ramen:", "\ud83c\udf5c" },
						{ ":rat:", "\ud83d\udc00" },
						{ ":recycle:", "♻" },
						{ ":red_car:", "\ud83d\ude97" },
						{ ":red_circle:", "\ud83d\udd34" },
						{ ":registered:", "®" },
						{ ":relaxed:", "☺" },
						{ ":relieved:", "\ud83d\ude0c" },
						{ ":repeat:", "\ud83d\udd01" },
						{ ":repeat_one:", "\ud83d\udd02" },
						{ ":restroom:", "\ud83d\udebb" },
						{ ":revolving_hearts:", "\ud83d\udc9e" },
						{ ":rewind:", "⏪" },
						{ ":ribbon:", "\ud83c\udf80" },
						{ ":rice:", "\ud83c\udf5a" },
						{ ":rice_ball:", "\ud83c\udf59" },
						{ ":rice_cracker:", "\ud83c\udf58" },
						{ ":rice_scene:", "\ud83c\udf91" },
						{ ":ring:", "\ud83d\udc8d" },
						{ ":rocket:", "\ud83d\ude80" },
						{ ":roller_coaster:", "\ud83c\udfa2" },
						{ ":rooster:", "\ud83d\udc13" },
						{ ":rose:", "\ud83c\udf39" },
						{ ":rotating_light:", "\ud83d\udea8" },
						{ ":round_pushpin:", "\ud83d\udccd" },
						{ ":rowboat:", "\ud83d\udea3" },
						{ ":ru:", "\ud83c\uddf7\ud83c\uddfa" },
						{ ":rugby_football:", "\ud83c\udfc9" },
						{ ":runner:", "\ud83c\udfc3" },
						{ ":running:", "\ud83c\udfc3" },
						{ ":running_shirt_with_sash:", "\ud83c\udfbd" },
						{ ":sa:", "\ud83c\ude02" },
						{ ":sagittarius:", "♐" },
						{ ":sailboat:", "⛵" },
						{ ":sake:", "\ud83c\udf76" },
						{ ":sandal:", "\ud83d\udc61" },
						{ ":santa:", "\ud83c\udf85" },
						{ ":satellite:", "\ud83d\udce1" },
						{ ":satisfied:", "\ud83d\ude0c" },
						{ ":saxophone:", "\ud83c\udfb7" },
						{ ":school:", "\ud83c\udfeb" },
						{ ":school_satchel:", "\ud83c\udf92" },
						{ ":scissors:", "✂" },
						{ ":scorpius:", "♏" },
						{ ":scream:", "\ud83d\ude31" },
						{ ":scream_cat:", "\ud83d\ude40" },
						{ ":scroll:", "\ud83d\udcdc" },
						{ ":seat:", "\ud83d\udcba" },
						{ ":secret:", "㊙" },
						{ ":see_no_evil:", "\ud83d\ude48" },
						{ ":seedling:", "\ud83c\udf31" },
						{ ":shaved_ice:", "\ud83c\udf67" },
						{ ":sheep:", "\ud83d\udc11" },
						{ ":shell:", "\ud83d\udc1a" },
						{ ":ship:", "\ud83d\udea2" },
						{ ":shipit:", ":shipit:" },
						{ ":shirt:", "\ud83d\udc55" },
						{ ":shit:", "\ud83d\udca9" },
						{ ":shoe:", "\ud83d\udc5f" },
						{ ":shower:", "\ud83d\udebf" },
						{ ":signal_strength:", "\ud83d\udcf6" },
						{ ":six_pointed_star:", "\ud83d\udd2f" },
						{ ":ski:", "\ud83c\udfbf" },
						{ ":skull:", "\ud83d\udc80" },
						{ ":sleeping:", "\ud83d\ude34" },
						{ ":sleepy:", "\ud83d\ude2a" },
						{ ":slot_machine:", "\ud83c\udfb0" },
						{ ":small_blue_diamond:", "\ud83d\udd39" },
						{ ":small_orange_diamond:", "\ud83d\udd38" },
						{ ":small_red_triangle:", "\ud83d\udd3a" },
						{ ":small_red_triangle_down:", "\ud83d\udd3b" },
						{ ":smile:", "\ud83d\ude04" },
						{ ":smile_cat:", "\ud83d\ude38" },
						{ ":smiley:", "\ud83d\ude03" },
						{ ":smiley_cat:", "\ud83d\ude3a" },
						{ ":smiling_imp:", "\ud83d\ude08" },
						{ ":smirk:", "\ud83d\ude0f" },
						{ ":smirk_cat:", "\ud83d\ude3c" },
						{ ":smoking:", "\ud83d\udeac" },
						{ ":snail:", "\ud83d\udc0c" },
						{ ":snake:", "\ud83d\udc0d" },
						{ ":snowboarder:", "\ud83c\udfc2" },
						{ ":snowflake:", "❄" },
						{ ":snowman:", "⛄" },
						{ ":sob:", "\ud83d\ude2d" },
						{ ":soccer:", "⚽" },
						{ ":soon:", "\ud83d\udd1c" },
						{ ":sos:", "\ud83c\udd98" },
						{ ":sound:", "\ud83d\udd09" },
						{ ":space_invader:", "\ud83d\udc7e" },
						{ ":spades:", "♠" },
						{ ":spaghetti:", "\ud83c\udf5d" },
						{ ":sparkler:", "\ud83c\udf87" },
						{ ":sparkles:", "✨" },
						{ ":sparkling_heart:", "\ud83d\udc96" },
						{ ":speak_no_evil:", "\ud83d\ude4a" },
						{ ":speaker:", "\ud83d\udd0a" },
						{ ":speech_balloon:", "\ud83d\udcac" },
						{ ":speedboat:", "\ud83d\udea4" },
						{ ":squirrel:", ":squirrel:" },
						{ ":star:", "⭐" },
						{ ":star2:", "\ud83c\udf1f" },
						{ ":stars:", "\ud83c\udf03" },
						{ ":station:", "\ud83d\ude89" },
						{ ":statue_of_liberty:", "\ud83d\uddfd" },
						{ ":steam_locomotive:", "\ud83d\ude82" },
						{ ":stew:", "\ud83c\udf72" },
						{ ":straight_ruler:", "\ud83d\udccf" },
						{ ":strawberry:", "\ud83c\udf53" },
						{ ":stuck_out_tongue:", "\ud83d\ude1b" },
						{ ":stuck_out_tongue_closed_eyes:", "\ud83d\ude1d" },
						{ ":stuck_out_tongue_winking_eye:", "\ud83d\ude1c" },
						{ ":sun_with_face:", "\ud83c\udf1e" },
						{ ":sunflower:", "\ud83c\udf3b" },
						{ ":sunglasses:", "\ud83d\ude0e" },
						{ ":sunny:", "☀" },
						{ ":sunrise:", "\ud83c\udf05" },
						{ ":sunrise_over_mountains:", "\ud83c\udf04" },
						{ ":surfer:", "\ud83c\udfc4" },
						{ ":sushi:", "\ud83c\udf63" },
						{ ":suspect:", ":suspect:" },
						{ ":suspension_railway:", "\ud83d\ude9f" },
						{ ":sweat:", "\ud83d\ude13" },
						{ ":sweat_drops:", "\ud83d\udca6" },
						{ ":sweat_smile:", "\ud83d\ude05" },
						{ ":sweet_potato:", "\ud83c\udf60" },
						{ ":swimmer:", "\ud83c\udfca" },
						{ ":symbols:", "\ud83d\udd23" },
						{ ":syringe:", "\ud83d\udc89" },
						{ ":tada:", "\ud83c\udf89" },
						{ ":tanabata_tree:", "\ud83c\udf8b" },
						{ ":tangerine:", "\ud83c\udf4a" },
						{ ":taurus:", "♉" },
						{ ":taxi:", "\ud83d\ude95" },
						{ ":tea:", "\ud83c\udf75" },
						{ ":telephone:", "☎" },
						{ ":telephone_receiver:", "\ud83d\udcde" },
						{ ":telescope:", "\ud83d\udd2d" },
						{ ":tennis:", "\ud83c\udfbe" },
						{ ":tent:", "⛺" },
						{ ":thought_balloon:", "\ud83d\udcad" },
						{ ":thumbsdown:", "\ud83d\udc4e" },
						{ ":thumbsup:", "\ud83d\udc4d" },
						{ ":ticket:", "\ud83c\udfab" },
						{ ":tiger:", "\ud83d\udc2f" },
						{ ":tiger2:", "\ud83d\udc05" },
						{ ":tired_face:", "\ud83d\ude2b" },
						{ ":tm:", "™" },
						{ ":toilet:", "\ud83d\udebd" },
						{ ":tokyo_tower:", "\ud83d\uddfc" },
						{ ":tomato:", "\ud83c\udf45" },
						{ ":tongue:", "\ud83d\ude1d" },
						{ ":tongue2:", "\ud83d\udc45" },
						{ ":top:", "\ud83d\udd1d" },
						{ ":tophat:", "\ud83c\udfa9" },
						{ ":tractor:", "\ud83d\ude9c" },
						{ ":traffic_light:", "\ud83d\udea5" },
						{ ":train:", "\ud83d\ude83" },
						{ ":train2:", "\ud83d\ude86" },
						{ ":tram:", "\ud83d\ude8a" },
						{ ":triangular_flag_on_post:", "\ud83d\udea9" },
						{ ":triangular_ruler:", "\ud83d\udcd0" },
						{ ":trident:", "\ud83d\udd31" },
						{ ":triumph:", "\ud83d\ude24" },
						{ ":trolleybus:", "\ud83d\ude8e" },
						{ ":trollface:", ":trollface:" },
						{ ":trophy:", "\ud83c\udfc6" },
						{ ":tropical_drink:", "\ud83c\udf79" },
						{ ":tropical_fish:", "\ud83d\udc20" },
						{ ":truck:", "\ud83d\ude9a" },
						{ ":trumpet:", "\ud83c\udfba" },
						{ ":tshirt:", "\ud83d\udc55" },
						{ ":tulip:", "\ud83c\udf37" },
						{ ":turtle:", "\ud83d\udc22" },
						{ ":tv:", "\ud83d\udcfa" },
						{ ":twisted_rightwards_arrows:", "\ud83d\udd00" },
						{ ":two_hearts:", "\ud83d\udc95" },
						{ ":two_men_holding_hands:", "\ud83d\udc6c" },
						{ ":two_women_holding_hands:", "\ud83d\udc6d" },
						{ ":u5272:", "\ud83c\ude39" },
						{ ":u5408:", "\ud83c\ude34" },
						{ ":u55b6:", "\ud83c\ude3a" },
						{ ":u6307:", "\ud83c\ude2f" },
						{ ":u6708:", "\ud83c\ude37" },
						{ ":u6709:", "\ud83c\ude36" },
						{ ":u6e80:", "\ud83c\ude35" },
						{ ":u7121:", "\ud83c\ude1a" },
						{ ":u7533:", "\ud83c\ude38" },
						{ ":u7981:", "\ud83c\ude32" },
						{ ":u7a7a:", "\ud83c\ude33" },
						{ ":umbrella:", "☔" },
						{ ":unamused:", "\ud83d\ude12" },
						{ ":underage:", "\ud83d\udd1e" },
						{ ":unlock:", "\ud83d\udd13" },
						{ ":up:", "\ud83c\udd99" },
						{ ":us:", "\ud83c\uddfa\ud83c\uddf8" },
						{ ":v:", "✌" },
						{ ":vertical_traffic_light:", "\ud83d\udea6" },
						{ ":vhs:", "\ud83d\udcfc" },
						{ ":vibration_mode:", "\ud83d\udcf3" },
						{ ":video_camera:", "\ud83d\udcf9" },
						{ ":video_game:", "\ud83c\udfae" },
						{ ":violin:", "\ud83c\udfbb" },
						{ ":virgo:", "♍" },
						{ ":volcano:", "\ud83c\udf0b" },
						{ ":vs:", "\ud83c\udd9a" },
						{ ":walking:", "\ud83d\udeb6" },
						{ ":waning_crescent_moon:", "\ud83c\udf18" },
						{ ":waning_gibbous_moon:", "\ud83c\udf16" },
						{ ":warning:", "⚠" },
						{ ":watch:", "⌚" },
						{ ":water_buffalo:", "\ud83d\udc03" },
						{ ":watermelon:", "\ud83c\udf49" },
						{ ":wave:", "\ud83d\udc4b" },
						{ ":wavy_dash:", "〰" },
						{ ":waxing_crescent_moon:", "\ud83c\udf12" },
						{ ":waxing_gibbous_moon:", "\ud83c\udf14" },
						{ ":wc:", "\ud83d\udebe" },
						{ ":weary:", "\ud83d\ude29" },
						{ ":wedding:", "\ud83d\udc92" },
						{ ":whale:", "\ud83d\udc33" },
						{ ":whale2:", "\ud83d\udc0b" },
						{ ":wheelchair:", "♿" },
						{ ":white_check_mark:", "✅" },
						{ ":white_circle:", "⚪" },
						{ ":white_flower:", "\ud83d\udcae" },
						{ ":white_square:", "⬜" },
						{ ":white_square_button:", "\ud83d\udd33" },
						{ ":wind_chime:", "\ud83c\udf90" },
						{ ":wine_glass:", "\ud83c\udf77" },
						{ ":wink:", "\ud83d\ude09" },
						{ ":wink2:", "\ud83d\ude1c" },
						{ ":wolf:", "\ud83d\udc3a" },
						{ ":woman:", "\ud83d\udc69" },
						{ ":womans_clothes:", "\ud83d\udc5a" },
						{ ":womans_hat:", "\ud83d\udc52" },
						{ ":womens:", "\ud83d\udeba" },
						{ ":worried:", "\ud83d\ude1f" },
						{ ":wrench:", "\ud83d\udd27" },
						{ ":x:", "❌" },
						{ ":yellow_heart:", "\ud83d\udc9b" },
						{ ":yen:", "\ud83d\udcb4" },
						{ ":yum:", "\ud83d\ude0b" },
						{ ":zap:", "⚡" },
						{ ":zzz:", "\ud83d\udca4" }
					};
				}
				// Returns the cached dictionary; callers read it and do not change it.
				return _shortCodes;
			}
		}

		/// <summary>
		/// Reverse table used by Unemojify and CodeForEmoji. Because several shortcodes can share
		/// one emoji string, it keeps only one shortcode per emoji string.
		/// </summary>
		private static Dictionary<string, string> Emojis
		{
			// The first read pays the cost of walking the whole forward table; later reads return
			// the cached dictionary.
			get
			{
				// Built at most once, like the forward table; it is not rebuilt, so it reflects
				// the forward table as it was at that moment.
				if (_emojis == null)
				{
					// Starts empty and is filled by swapping each forward pair so that the emoji
					// string becomes the key.
					_emojis = new Dictionary<string, string>();
					// Reading ShortCodes here builds the forward table if it does not exist yet,
					// so neither table depends on the other being read first.
					foreach (string key in ShortCodes.Keys)
					{
						// Indexing by a key taken from the same dictionary always succeeds,
						// because the key is known to exist.
						string value = ShortCodes[key];
						// The try block exists only for values that were already added under an
						// earlier shortcode.
						try
						{
							// Dictionary.Add throws when the emoji string is already a key. The
							// empty catch drops that pair, so the first shortcode the enumeration
							// yields for a shared value is kept. For example, only one of ":+1:"
							// and ":thumbsup:" is what Unemojify writes back for their common
							// value. Self-mapped entries such as ":109:" become reverse keys equal
							// to their own value.
							_emojis.Add(value, key);
						}
						catch (System.Exception)
						{
						}
					}
				}
				// Returns the cached reverse table; the catch above means it can hold fewer
				// entries than the forward table.
				return _emojis;
			}
		}

		/// <summary>
		/// Replaces every emoji string known to the reverse table with its shortcode. The optional
		/// ignore list holds emoji strings, which are reverse-table keys, not shortcodes, and any
		/// emoji listed in it is left in the text. A null ignore list means nothing is skipped.
		/// </summary>
		public static string Unemojify(string _string, List<string> ignore = null)
		{
			// A null or empty input is returned unchanged, and the tables are not built on this
			// path.
			if (!string.IsNullOrEmpty(_string))
			{
				// Works on a local string; each Replace returns a new string, so the caller's
				// value is never altered.
				string text = string.Empty + _string;
				// Makes one pass per reverse-table entry, and each pass replaces every occurrence
				// of that emoji. The passes follow dictionary enumeration order. Text already
				// rewritten into a shortcode is plain ASCII between colons, so a later pass only
				// changes it when a reverse key equals that shortcode text; for the self-mapped
				// entries that is a replacement with identical text.
				foreach (KeyValuePair<string, string> emoji in Emojis)
				{
					// A null list skips the Contains call, so every entry is processed; otherwise
					// an entry is processed only when its emoji string is absent from the list.
					if (ignore == null || (ignore != null && !ignore.Contains(emoji.Key)))
					{
						// Looks the shortcode up again by the emoji string, which gives the same
						// value as the pair's Value. For example, "❌" in the text becomes ":x:".
						text = text.Replace(emoji.Key, Emojis[emoji.Key]);
					}
				}
				// Holds the text after every pass; it is unchanged when no known emoji string
				// occurred.
				return text;
			}
			// Reached only for null or empty input, which is passed straight back.
			return _string;
		}

		/// <summary>
		/// Turns shortcodes in the text into emoji strings through EmojifyExt and returns only the
		/// rewritten text; the list of replaced emoji is thrown away.
		/// </summary>
		public static string Emojify(string _string)
		{
			// The guard matters because EmojifyExt calls Contains on the string, which would throw
			// NullReferenceException for null input.
			if (!string.IsNullOrEmpty(_string))
			{
				// The out list is required by EmojifyExt's signature; this method does not read
				// it.
				List<string> replacedEmoji;
				// All matching, lookup and splicing happen in EmojifyExt; this line only forwards
				// the input.
				var text = EmojifyExt(_string, out replacedEmoji);
				// Same result as EmojifyExt for any non-empty input.
				return text;
			}
			// Null or empty input comes back as given.
			return _string;
		}

		/// <summary>
		/// For non-empty input it gives exactly the same result as Emojify. The code-point loop
		/// after the guard runs only when the input is null or empty.
		/// </summary>
		public static string EmojifyRP(string _string)
		{
			// Every non-empty string takes this branch and returns from inside it.
			if (!string.IsNullOrEmpty(_string))
			{
				// The out list is required by EmojifyExt but is not used here.
				List<string> replacedEmoji;
				// Same call as in Emojify, so both methods share the same regex pattern and lookup
				// rules.
				var text = EmojifyExt(_string, out replacedEmoji);
				// Leaving the method here means no non-empty string ever reaches the loop below.
				return text;
			}

			// Accumulates the output one code point at a time through string concatenation.
			string newStr = string.Empty;

			// Iterates by whole code points rather than UTF-16 chars, so a surrogate pair arrives
			// as one value above 0xFFFF.
			foreach (int codePoint in StringExtension.AsCodePoints(_string))
			{
				// A code point inside any of the four listed inclusive ranges is replaced; every
				// other code point is copied through.
				if (
					(codePoint >= 0x1F600 && codePoint <= 0x1F64F) ||       // Emoticons
					(codePoint >= 0x2700 && codePoint <= 0x27BF) ||        // Dingbats
					(codePoint >= 0x1F680 && codePoint <= 0x1F6C0) ||       // Transport And Map Symbols
					(codePoint >= 0x1F300 && codePoint <= 0x1F5FF)         // Miscellaneous Symbols And Pictographs
				)
				{
					// Writes one U+FFFD replacement char for each matching code point. For
					// 0x1F600, which is two chars in UTF-16, the output is one char shorter than
					// the input; for a code point in 0x2700 to 0x27BF it is one char for one char.
					newStr += ((char)0xFFFD).ToString();
				}
				else
				{
					// Rebuilds the UTF-16 form of a code point that is kept; this is two chars for
					// values above 0xFFFF and one char otherwise.
					var charStr = char.ConvertFromUtf32(codePoint);
					// The length is recorded before appending so the growth can be measured.
					var len = newStr.Length;
					// Appends the original character unchanged.
					newStr += charStr;
					// Growth greater than one happens exactly when the appended code point is
					// above 0xFFFF, for example 0x10000.
					if (newStr.Length > len + 1)
					{
						// Only logs through Unity's Debug.LogError; the character has already been
						// appended and the loop continues.
						Debug.LogError("Warning the string increasd more than one character");
					}
				}
			}

			// Holds the result of the code-point pass; on this path the input was null or empty.
			return newStr;
		}

		/// <summary>
		/// Finds every shortcode pattern, replaces each match with its table value, and reports the
		/// distinct replacement strings through replacedEmoji. The caller must not pass null,
		/// because the first check calls Contains on the string.
		/// </summary>
		private static string EmojifyExt(string _string, out List<string> replacedEmoji)
		{
			// The list is always assigned, even on the early return, so callers receive an empty
			// list rather than null.
			replacedEmoji = new List<string> ();

			// Text without any colon cannot contain a shortcode, so it skips building and running
			// the regex and is returned as given.
			if (!_string.Contains (":"))
			{
				return _string;
			}

			// Matches a colon, one or more lowercase ASCII letters, digits, underscores, plus
			// signs or hyphens, and a closing colon. Matching is case-sensitive, so ":Smile:" and
			// ":big smile:" never match. A new Regex object is built on every call.
			Regex regex = new Regex (":[a-z0-9_+-]+:");   
			// Matches do not overlap and are found left to right. In ":smile:joy:" only ":smile:"
			// matches, because its closing colon is consumed and "joy:" has no opening colon left.
			MatchCollection matches = regex.Matches (_string);
			// Starts from the same content as the input; the splices below rebuild this string
			// while _string stays untouched for reading match text.
			string text = string.Empty + _string;
			// Walking from the last match to the first keeps each match's Index valid. For "a :x:
			// b :ok_hand:", the match at index 8 is replaced first, which leaves index 2
			// untouched; going forward, shrinking ":x:" to one char would shift the later match
			// two places left.
			for (int i = matches.Count - 1; i >= 0; i--)
			{
				// Matches are taken by position in the collection, so index 0 is the leftmost
				// match.
				Match match = matches [i];
				// Reads from the original input, so the text is exactly the matched shortcode, the
				// same as the match's Value.
				string cleanMatch = _string.Substring (match.Index, match.Length);
				// Gives the table value for a known code; an unknown code such as ":notacode:"
				// comes back as itself.
				string emojiString = EmojiForCode (cleanMatch);
				// EmojiForCode never returns null, so every match is spliced: unknown codes are
				// written back with their own text and the resulting string is unchanged.
				if (emojiString != null)
				{
					// Keeps the list free of duplicates; since matches are walked from the end,
					// the order reflects first appearance counted from the end of the text.
					if (!replacedEmoji.Contains (emojiString))
					{
						// Unknown codes also reach this line because EmojiForCode returns them as
						// they are.
						replacedEmoji.Add (emojiString);
					}
					// Everything left of match.Index has not been changed yet, so the original
					// index is still correct in text.
					string firstPart = text.Substring (0, match.Index);
					// The remaining length is the total length minus the end of the match. For "a
					// :x: b" the match starts at 2 with length 3, so lastPart starts at 5 and has
					// 7 − 5 = 2 chars, " b".
					string lastPart = text.Substring (match.Index + match.Length, text.Length - (match.Index + match.Length));
					// Continuing that example, the result is "a " + "❌" + " b", which is 5 chars
					// instead of 7; only positions to the right of the match shift.
					text = firstPart + emojiString + lastPart;
				}
			}
			// Holds every match replaced; it is unchanged if the regex found nothing.
			return text;
		}

		/// <summary>
		/// Looks up the shortcode for an exact emoji string. Unlike EmojiForCode, it does not fall
		/// back to the input.
		/// </summary>
		private static string CodeForEmoji(string emoji)
		{
			// The Dictionary indexer throws KeyNotFoundException for an emoji string that is not
			// in the reverse table; for a shared emoji it returns whichever shortcode that table
			// kept.
			return Emojis[emoji];
		}

		/// <summary>
		/// Maps one shortcode, including its colons, to its emoji string. A missing code is
		/// returned unchanged, so the result is never null and a miss looks like a self-mapped
		/// entry such as ":109:".
		/// </summary>
		private static string EmojiForCode(string code)
		{
			// Lookup is exact and case-sensitive, so the code must include both colons, as regex
			// matches do.
			if (!ShortCodes.ContainsKey (code))
			{
				// Returning the input instead of null means callers always splice something back
				// into the text.
				return code;
			}
			// A second lookup after ContainsKey; it cannot fail because the key was just
			// confirmed.
			return ShortCodes[code];
		}
	}
}
