/*
 * Builds the host's scenes in code. register maps each scene name to a builder, and LoadScene runs
 * the builder whose name it is given. Each builder creates objects with make and adds components
 * with add, which fills serialized fields by name. The builders also wire button listeners, so
 * windows, panels and managers hold references to each other the way a saved scene would. Windows
 * and panels start inactive, because an inactive window counts as closed. The game scene reads
 * Mode to choose single, local or online play. The game and menu scenes share the settings and
 * achievements objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part of the scenes Unity would load: objects, components, serialized values and the click
/// wiring a scene holds.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The game scene's mode: single, local or online.
	/// </summary>
	public static string Mode = "single";

	/// <summary>
	/// The same id fills the score list and currentUniqueRankingID, so the menu reads the ranking
	/// the game saves its best score under.
	/// </summary>
	public const string RankingId = "trivia_best";
	public static readonly Color Green = new Color (0.2f, 0.8f, 0.2f);
	public static readonly Color Red = new Color (0.9f, 0.2f, 0.2f);
	/// <summary>
	/// Index 0 is empty so that category numbers 1 to 5 index this array directly; every loop here
	/// runs k from 1 to 5.
	/// </summary>
	private static readonly string[] categoryNames = { "", "Historia", "Imaginería", "Música y sonido", "Fotografía", "Curiosidades" };

	public static void register(){
		UnityHost.RegisterScene ("game", buildGame);
		UnityHost.RegisterScene ("menu", buildMenu);
		// The LOAD_SCREEN section's name also builds the menu, because loading a section loads the
		// scene named after it.
		UnityHost.RegisterScene (GameSection.LOAD_SCREEN.ToString (), buildMenu);
		UnityHost.RegisterScene ("subscription", buildSubscription);
	}

	/// <summary>
	/// Passing active = false makes the object start hidden; windows built this way start closed,
	/// since a window is open only while active.
	/// </summary>
	private static GameObject make(string name, Transform parent = null, bool active = true){
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.SetActive (active);
		return go;
	}

	/// <summary>
	/// Adds a component and sets its serialized fields from name, value pairs.
	/// </summary>
	private static T add<T>(GameObject go, params object[] fields) where T : Component {
		// fields alternate between a name and a value: add<Text>(go, "text", "Hola") adds one Text
		// and sets its text field.
		T c = go.AddComponent<T> ();
		for (int i = 0; i < fields.Length; i += 2) {
			UnityHost.Set (c, (string)fields[i], fields[i + 1]);
		}
		return c;
	}

	private static Text label(string name, Transform parent, string text = ""){
		return add<Text> (make (name, parent), "text", text);
	}

	private static GameObject panel(string name, Transform parent, string text){
		// A panel starts inactive and holds one label named after it plus "Text", for example
		// CorrectPanel and CorrectPanelText.
		GameObject go = make (name, parent, false);
		label (name + "Text", go.transform, text);
		return go;
	}

	private static Button button(string name, Transform parent, string text, Action onClick = null){
		GameObject go = make (name, parent);
		label (name + "Text", go.transform, text);
		Button b = go.AddComponent<Button> ();
		if (onClick != null) {
			// The lambda reads onClick only when the button is clicked.
			b.onClick.AddListener (() => onClick ());
		}
		return b;
	}

	private static Sprite sprite(string name){
		return new Sprite { name = name };
	}

	private static void settings(){
		// There is one ranking, and a single EventSystem per scene built with these settings.
		add<TSettings> (make ("Settings"), "currentScores", new List<ScoreItem> { new ScoreItem (RankingId) }, "currentUniqueRankingID", RankingId);
		make ("EventSystem").AddComponent<EventSystem> ();
	}

	/// <summary>
	/// The achievements both scenes hold, on action ids the game sends.
	/// </summary>
	private static void achievements(){
		// Each entry is id, action id, condition, value and, for ACTIVE_IF_BETWEEN, an inclusive
		// upper end; for example, progress 3 on action "12" meets music_fan and 6 does not.
		add<BaseAchievementsManager> (make ("Achievements"), "achievements", new List<Achievement> {
			new Achievement ("first_answer", "1", AchieveCondition.ACTIVE_IF_GREATER_OR_EQUALS, 1),
			new Achievement ("ten_answers", "2", AchieveCondition.ACTIVE_IF_GREATER_OR_EQUALS, 10),
			new Achievement ("history_fan", "10", AchieveCondition.ACTIVE_IF_GREATER_OR_EQUALS, 1),
			new Achievement ("history_expert", "15", AchieveCondition.ACTIVE_IF_GREATER_OR_EQUALS, 5),
			new Achievement ("music_fan", "12", AchieveCondition.ACTIVE_IF_BETWEEN, 1, 5) });
	}

	private static List<CatIconCompleted> completedIcons(string prefix, Transform parent){
		List<CatIconCompleted> icons = new List<CatIconCompleted> ();
		for (int k = 1; k <= 5; k++) {
			GameObject icon = make (prefix + k, parent);
			icon.AddComponent<Image> ();
			add<UICategoryObject> (icon, "category", k);
			// Each icon carries its category number and the sprite named "completada" plus that
			// category's name, e.g. "completada Historia" for k = 1.
			icons.Add (add<CatIconCompleted> (icon, "spCompleted", sprite ("completada " + categoryNames[k])));
		}
		return icons;
	}

	private static void buildGame(){
		// Any mode other than "local" or "online" leaves both flags false, which is single play.
		bool local = Mode == "local", online = Mode == "online";
		settings ();
		make ("Main Camera").AddComponent<Camera> ();
		make ("SoundManager").AddComponent<BaseSoundManager> ();
		make ("Ads").AddComponent<AdsHandler> ();
		make ("QuestionsManager").AddComponent<QuestionsManager> ();
		achievements ();

		Transform ui = make ("UI").transform;
		GameObject tapPanel = panel ("TapRoulettePanel", ui, "Toca la ruleta para girarla");
		Text lbRound = label ("RoundLabel", ui), lbRound1v1 = label ("RoundLabel1v1", ui);
		Text lbSuccess = label ("SuccessLabel", ui), lbCompleted = label ("CompletedLabel", ui), lbScore = label ("ScoreLabel", ui);

		// Question window.
		Transform qw = make ("QuestionWin", ui, false).transform;
		GameObject pnlQuestion = make ("QuestionPanel", qw), pnlPhoto = make ("PhotoPanel", qw);
		List<TAnswerButton> answers = new List<TAnswerButton> ();
		for (int i = 1; i <= 4; i++) {
			GameObject a = make ("Answer" + i, qw);
			a.AddComponent<Button> ();
			Image img = a.AddComponent<Image> ();
			// Each answer colours its own Image with Green or Red, the same values printScreen
			// labels as verde or rojo.
			answers.Add (add<TAnswerButton> (a, "imagesToChangeColor", new List<Image> { img }, "lbAnswer", a.AddComponent<Text> (), "colorCorrect", Green, "colorFail", Red));
		}
		// The question window is added last, once every child it references exists; maxTime is 20.
		QuestionWin questionWin = add<QuestionWin> (qw.gameObject, "lbCategory", label ("CategoryLabel", qw), "lbQuestion", label ("QuestionText", pnlQuestion.transform),
			"lbPhotoQuestion", label ("PhotoQuestionText", pnlPhoto.transform), "imgPhoto", make ("Photo", pnlPhoto.transform).AddComponent<Image> (), "answerButtons", answers,
			"pnlQuestion", pnlQuestion, "pnlPhotoQuestion", pnlPhoto, "pnlCorrectAnswer", panel ("CorrectPanel", qw, "¡Correcto!"), "pnlWrongAnswer", panel ("WrongPanel", qw, "¡Incorrecto!"),
			"pnlTimeout", panel ("TimeoutPanel", qw, "¡Se acabó el tiempo!"), "maxTime", 20, "sliderTimer", make ("TimerSlider", qw).AddComponent<Slider> (), "sliderText", label ("TimerText", qw));

		// Wildcard window: a category button asks a question of it and closes the window.
		Transform ww = make ("WildcardWin", ui, false).transform;
		label ("WildcardTitle", ww, "Comodín: elige una categoría");
		// The variable is declared before the loop so the button lambdas capture it and read it at
		// click time, after it is assigned below.
		WidlcardCategoryWin wildcardWin = null;
		List<UICategoryObject> categoryButtons = new List<UICategoryObject> ();
		for (int k = 1; k <= 5; k++) {
			Button b = button ("Cat" + k, ww, categoryNames[k], () => UIController.Instance.Manager.close (wildcardWin));
			categoryButtons.Add (add<UICategoryObject> (b.gameObject, "category", k));
			b.gameObject.AddComponent<SelectCategoryButton> ();
		}
		wildcardWin = add<WidlcardCategoryWin> (ww.gameObject, "categoriesButtons", categoryButtons);

		// Completed-category popup.
		Transform cw = make ("CategoryCompletedWin", ui, false).transform;
		label ("CategoryCompletedTitle", cw, "¡Categoría completada!");
		List<UICategoryObject> completedShown = new List<UICategoryObject> ();
		for (int k = 1; k <= 5; k++) {
			completedShown.Add (add<UICategoryObject> (label ("CompletedCat" + k, cw, categoryNames[k]).gameObject, "category", k));
		}
		CategoryCompletedWin catCompletedWin = add<CategoryCompletedWin> (cw.gameObject, "categories", completedShown);
		// This button is made after catCompletedWin is assigned, so its lambda can use the window
		// directly.
		button ("CloseCompletedButton", cw, "Cerrar", () => UIController.Instance.Manager.close (catCompletedWin));
		List<CatIconCompleted> completedCats = completedIcons ("CatIcon", ui);

		// 1v1: names, info panel, next turn and result.
		Transform ow = make ("OneVsOneWin", ui, false).transform;
		InputField p1 = make ("Player1Input", ow).AddComponent<InputField> (), p2 = make ("Player2Input", ow).AddComponent<InputField> ();
		// Same pattern as the wildcard window: ContinueButton is created before the window it
		// closes exists.
		OneVsOneWin oneVsOneWin = null;
		Button btnContinue = button ("ContinueButton", ow, "Continuar", () => UIController.Instance.Manager.close (oneVsOneWin));
		oneVsOneWin = add<OneVsOneWin> (ow.gameObject, "ifPlayer1", p1, "ifPlayer2", p2, "btnContinue", btnContinue);
		// Typing a name, e.g. "type Player1Input Ana", raises onEndEdit and reaches finishTypeP1.
		p1.onEndEdit.AddListener (text => oneVsOneWin.finishTypeP1 ());
		p2.onEndEdit.AddListener (text => oneVsOneWin.finishTypeP2 ());

		Transform iw = make ("InfoWin", ui, false).transform;
		OneVsOneInfoWin infoWin = add<OneVsOneInfoWin> (iw.gameObject,
			"lbPlayersNames", new[] { label ("P1Name", iw), label ("P2Name", iw) },
			"lbPlayersSuccess", new[] { label ("P1Success", iw), label ("P2Success", iw) },
			"lbPlayersPoints", new[] { label ("P1Points", iw), label ("P2Points", iw) },
			"playersCompletedCatsP1", completedIcons ("P1Cat", iw), "playersCompletedCatsP2", completedIcons ("P2Cat", iw),
			"turnBars", new[] { label ("P1Turn", iw, "< turno").gameObject, label ("P2Turn", iw, "< turno").gameObject });

		Transform nw = make ("NextTurnWin", ui, false).transform;
		label ("NextTurnTitle", nw, "Turno de");
		NextTurnWin nextTurnWin = add<NextTurnWin> (nw.gameObject, "lbPlayerName", label ("NextPlayerName", nw));

		GameObject rw = make ("ResultWin", ui, false);
		// The result window's own Image is the background, with Green as the success colour.
		LocalMultiplayerResultWin resultWin = add<LocalMultiplayerResultWin> (rw, "lbTitle", label ("ResultTitle", rw.transform), "lbResult", label ("ResultText", rw.transform),
			"background", rw.AddComponent<Image> (), "colorSuccessBackground", Green);

		GameObject gameOverWin = make ("GameOverWin", ui, false);
		label ("GameOverText", gameOverWin.transform, "Fin de la partida");

		add<TUIManager> (ui.gameObject, "pnlTapRouletteTuto", tapPanel, "lbRoundSingle", lbRound, "lbRoundNoSingle", lbRound1v1, "lbSuccess", lbSuccess,
			"lbCompleted", lbCompleted, "lbScore", lbScore, "questionWin", questionWin, "wildcardWin", wildcardWin, "catCompletedWin", catCompletedWin,
			"completedCats", completedCats, "onevsoneWin", oneVsOneWin, "onevsoneInfoWin", infoWin, "nextTurnWin", nextTurnWin, "localMultiWin", resultWin);

		// Only single play gets a game-over window; in local or online mode null is passed, and
		// that object stays a plain hidden object without a UIBaseWindow.
		add<TGameManager> (make ("GameManager"), "totalRounds", 5, "consecutiveSuccessToShowCategoryQuestion", 3, "totalCategories", 5,
			"questionsAnsweredCorrectlyToShowAd", 4, "questionsAnsweredWrongToShowAd", 3, "TotalPlayersPlayInLocal", 2, "TotalPlayersPlayOnline", 2,
			"isLocalMultiplayerGame", local, "isOnlineMultiplayerGame", online, "gameOverWin", local || online ? null : gameOverWin.AddComponent<UIBaseWindow> ());

		// The wheel: six segments around it (1-5 categories, 6 the wildcard), the pointer above it.
		GameObject wheel = make ("Roulette");
		// The tap command finds the wheel by this tag.
		wheel.tag = "roulette";
		add<CircleCollider2D> (wheel, "radius", 60f);
		Roulette roulette = add<Roulette> (wheel, "ac", new AnimationCurve (new Keyframe (0, 0), new Keyframe (0.5f, 0.8f), new Keyframe (1, 1)),
			"rouletteTime", 3f, "minSpeed", 1f, "maxSpeed", 3f);
		for (int k = 1; k <= 6; k++) {
			GameObject segment = make ("Segment" + k, wheel.transform);
			// Segments sit 60° apart on a radius of 80, starting at the top and running clockwise:
			// k = 1 at (0, 80), k = 2 at (69.3, 40), k = 4 at (0, -80).
			double angle = (k - 1) * Math.PI / 3;
			segment.transform.localPosition = new Vector3 ((float)(80 * Math.Sin (angle)), (float)(80 * Math.Cos (angle)), 0);
			add<RouletePart> (segment, "categoryID", k);
			// Segment colliders are triggers of radius 45.
			add<CircleCollider2D> (segment, "radius", 45f, "isTrigger", true);
		}
		add<RouletterRotator> (make ("RouletteRotator"), "roulette", roulette);

		GameObject pointer = make ("Pointer");
		// Before any rotation the pointer, at (0, 130), is 50 from segment 1 (radius sum 57, so
		// they overlap) and about 113.6 from segment 2, so it touches only the top segment.
		pointer.transform.localPosition = new Vector3 (0, 130, 0);
		add<CircleCollider2D> (pointer, "radius", 12f, "isTrigger", true);
		List<UICategoryObject> selectIcons = new List<UICategoryObject> ();
		for (int k = 1; k <= 5; k++) {
			GameObject icon = make ("SelectIcon" + k, pointer.transform);
			icon.AddComponent<Animator> ();
			selectIcons.Add (add<UICategoryObject> (icon, "category", k));
		}
		// wildcardCategory 6 matches the categoryID of the sixth segment; the five select icons
		// carry categories 1 to 5.
		add<CategorySelector> (pointer, "pointer", pointer.transform, "wildcardCategory", 6, "icons", selectIcons);
	}

	private static void buildMenu(){
		settings ();
		GameObject menu = make ("MainMenu");
		add<BMainMenuHandler> (menu, "lbScore", label ("ScoreLabel", menu.transform));
		add<BtnOpenURL> (button ("WebButton", menu.transform, "Visita nuestra web").gameObject, "url", "https://trivia.example/");
		achievements ();
		// This test button sends category 1 with a progress value of 5.
		add<TestButtonAnswer> (button ("TestAnswerButton", menu.transform, "Probar logros").gameObject, "category", 1, "progressValue", 5);
	}

	private static void buildSubscription(){
		// Backend, logger and server components come first; then the window and popups that
		// SuscriptionWin uses.
		make ("Gamedonia").AddComponent<Gamedonia.Backend.GamedoniaBackend> ();
		make ("LoggerManager").AddComponent<LoggerManager> ();
		make ("ServerManager").AddComponent<ServerManager> ();
		GameObject ui = make ("UI");
		ui.AddComponent<UIBaseManager> ();

		Transform sw = make ("SuscriptionWin", ui.transform).transform;
		label ("SuscriptionText", sw, "Suscríbete para saber de la nueva versión");
		// The error label starts hidden.
		GameObject error = make ("ErrorLabel", sw, false);
		// The sending and success popups are windows under the UI root, so UIBaseManager can open
		// and close them.
		UIBaseWindow sending = panel ("SendingPopup", ui.transform, "Enviando...").AddComponent<UIBaseWindow> ();
		UIBaseWindow success = panel ("SuccessPopup", ui.transform, "¡Gracias por suscribirte!").AddComponent<UIBaseWindow> ();
		SuscriptionWin win = add<SuscriptionWin> (sw.gameObject, "ipEmail", make ("EmailInput", sw).AddComponent<InputField> (),
			"lbError", add<Text> (error, "text", "Correo no válido"), "popupSending", sending, "popupSuccess", success);
		// Method groups convert to Action, so the buttons call the window's accept and cancel
		// directly.
		button ("AcceptButton", sw, "Aceptar", win.acceptSuscription);
		button ("CancelButton", sw, "Cancelar", win.cancelSuscription);
	}
}
