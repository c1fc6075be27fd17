/*
 * Supplies player-facing text as static methods that each return one string in the device's
 * language. Each method starts from an English default. It then walks an if/else-if chain that
 * compares the name of Application.systemLanguage with the name of a PossibleLanguages member, and
 * the first matching translation overwrites the result. Nothing is cached or shared between calls,
 * so every call re-reads the device language and the methods can be called in any order. EmailForm
 * also builds a feedback template and appends a block of build, device and screen details read
 * from Unity when it is called.
 */
using UnityEngine;

/// <summary>
/// Every shown member is static and the class holds no fields, so callers use MyLanguage.Method()
/// and an instance adds nothing. Most methods handle the same nine languages: French, Italian,
/// German, Spanish, Portuguese, Turkish, Polish, Dutch and Romanian, with English for everything
/// else. Continue handles German only. There is no shared table, so supporting a new language means
/// adding a branch to each method separately. A method that is missed shows English while its
/// neighbours show the new language.
/// </summary>
public class MyLanguage {
	

	
	/// <summary>
	/// Returns the objective text for finding a hidden chest anywhere on the board. On a device
	/// reporting SystemLanguage.Dutch, the French through Romanian tests run in order: French,
	/// Italian, German, Spanish, Portuguese, Turkish and Polish fail, Dutch matches, and the Dutch
	/// sentence is returned. On a Japanese device all nine tests fail and the else branch supplies
	/// English. The lookup takes no arguments and has no side effects, so calling it repeatedly is
	/// harmless.
	/// </summary>
	public static string FindTheChest(){
		// Assigning the English text before any test means result holds a usable string from the
		// start, so the method never returns null whatever the device reports.
		string result = "Find the hidden CHEST!It can be anywhere on the board.";
		
		// Both sides are turned into enum member names and compared with string.Equals. That
		// comparison is ordinal and case-sensitive, so a match depends on PossibleLanguages
		// spelling each member exactly as UnityEngine.SystemLanguage does. For example,
		// SystemLanguage.French gives "French"; if the other enum's member were spelled "french",
		// this branch would never match and French devices would get English. Comparing names
		// instead of numeric values lets the two enums number their members differently.
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Trouvez le coffre caché ! Il peut être n'importe où dans l'aire de jeu.";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Trova il forziere nascosto! Si può trovare in qualsiasi punto della griglia. ";	
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Finde die versteckte Truhe. Sie kann sich überall auf dem Spielfeld befinden. ";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Encuentra el cofre oculto. Puede estar en cualquier celda del tablero.";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Encontre o baú escondido! Ele pode estar em qualquer lugar do nível.";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Gizli sandığı bul! Tablonun herhangi bir yerinde olabilir.";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {
			result = "Znajdź ukrytą skrzynię! Może być ukryta na całej planszy.";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Vind de verborgen kist! Hij kan overal op het bord liggen.";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {
			result = "Găsește Cufărul! Poate fi oriunde pe tabla de joc.";
		}else{
			result = "Find the hidden CHEST!It can be anywhere on the board.";
		}
		
		
		// Each branch and the default assign a string literal, so every path reaches this single
		// return with a non-null value.
		return result;
	}
	
	
	/// <summary>
	/// Returns the warning that the chest is surrounded by bombs, with a closing good-luck wish. It
	/// uses the same default-then-override lookup as FindTheChest but does not call it or depend on
	/// it. The two can be fetched separately and displayed in either order. Any screen showing both
	/// must call both methods itself.
	/// </summary>
	public static string ChestWithBombs(){
		// English devices and devices whose language has no branch below, such as Japanese or
		// Swedish, receive this sentence unchanged.
		string result = "Be careful, the CHEST is surrounded by bombs! Good Luck!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Mais attention, le COFFRE est entouré de bombes... Bonne chance !"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Occhio, il FORZIERE è circondato da bombe! Buona fortuna! ";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Aber Achtung: Die TRUHE ist umgeben von Bomben. Viel Glück!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Pero cuidado, porque el COFRE está rodeado de bombas. ¡Buena suerte!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Mas cuidado, o BAÚ está cercado por bombas. Boa sorte!";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Dikkatli ol, SANDIĞIN etrafı bombalarla çevrili. Bol Şans!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Uwaga, SKRZYNIA jest otoczona bombami! Powodzenia!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Maar kijk uit, de KIST wordt omsingeld door bommen! Veel succes!";		
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Ai grijă, Cufărul este înconjurat de bombe! Succes!"; 
		}else{
			result = "Be careful, the CHEST is surrounded by bombs! Good Luck!";
		}
		
		return result;
	}
	
	
	
	/// <summary>
	/// Returns the objective for levels won by finding all artifacts on the board. Each test calls
	/// ToString on both enums again, so an unmatched language runs all nine comparisons and builds
	/// eighteen name strings before reaching the English fallback. The cost is small, but it grows
	/// by two conversions for every language added to the chain.
	/// </summary>
	public static string FindArtifacts(){
		string result = "Explore the board and find all the ARTIFACTS to complete the level!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Retrouvez tous les ARTEFACTS de l'aire de jeu pour terminer le niveau."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Esplora la griglia e trova tutti gli OGGETTI per completare il livello! ";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Finde alle Artefakte auf dem Spielfeld, um das Level abzuschließen."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Explora el tablero y encuentra todos los ARTEFACTOS para completar el nivel. ";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Explore o nível e encontre todos os ARTEFATOS para completá-lo.";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Tabloyu araştır ve seviyeyi tamamlamak için tüm TARİHİ ESERLERİ bul! "; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Znajdź wszystkie ARTEFAKTY, aby ukończyć poziom! "; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Verken het bord en zoek alle ARTEFACTEN om het niveau te voltooien!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Explorează tabla de joc și gasește toate Artefactele pentru a termina nivelul!"; 
		}else{
			result = "Explore the board and find all the ARTIFACTS to complete the level!";
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns the caption that accompanies a required artifact count, telling the player to reveal
	/// that many artifacts to pass. None of the strings contains a number or a format placeholder.
	/// The count is not part of the returned text, and no value is inserted here.
	/// </summary>
	public static string RevealThisManyArtifacts(){
		string result = "You need to reveal this many ARTIFACTS to pass. Good Luck!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Vous devrez retrouver ce nombre d'ARTEFACTS. Bonne chance !"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Per farlo, devi rivelare questo numero di OGGETTI. Buona fortuna!";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Du benötigst diese Menge an Artefakten, um zu gewinnen. Viel Glück!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Tienes que descubrir todos estos ARTEFACTOS para pasar. ¡Buena suerte!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Você precisa revelar esta quantidade de ARTEFATOS para passar. Boa sorte!";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Geçmek için çok sayıda TARİHİ ESERİ açığa çıkarmalısın. Bol Şans!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Musisz odsłonić wskazaną liczbę ARTEFAKTÓW, aby zaliczyć poziom. Powodzenia!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Je moet zoveel ARTEFACTEN onthullen om verder te gaan. Veel succes!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Trebuie să decoperi acest număr de Artefacte. Succes!"; 
		}else{
			result = "You need to reveal this many ARTIFACTS to pass. Good Luck!";
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns the rule text for a mode in which flags cannot be placed and blocks can only be
	/// revealed. The entries vary widely in length: the English one is 59 characters, while the
	/// French one is over 100. Any label that shows this text has to fit the longest translation,
	/// not the default.
	/// </summary>
	public static string CantPlaceFlags(){
		string result = "In this game-mode you CAN'T place flags, only reveal blocks";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Dans ce mode, il est IMPOSSIBLE de placer des drapeaux, mais vous pouvez uniquement révéler des cases."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "In questa modalità NON puoi posizionare bandiere, ma solo rivelare caselle.";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "In diesem Spielmodus kannst du KEINE Flaggen setzen, sondern nur Blöcke aufdecken."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "En este modo de juego NO podrás colocar banderas."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Neste modo de jogo, você NÃO PODE colocar bandeiras.";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Bu oyun modunda bayrak YERLEŞTİREMEZSİN, yalnızca blokları açabilirsin."; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "W tym trybie gry NIE MOŻESZ umieszczać flag, tylko odsłaniać pola."; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "In deze spelstand kun je GEEN vlaggen plaatsen, alleen vakjes onthullen."; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "În acest mod de joc nu poți plasa steaguri, poți doar să descoperi căsuțele."; 
		}else{
			result = "In this game-mode you CAN'T place flags, only reveal blocks";
		}
		
		return result;
	}
	
	
	
	/// <summary>
	/// Returns the caption that introduces the number of lives for the current level. As with the
	/// other count captions, no number is formatted into the string. Only the wording changes with
	/// the device language, and the caller supplies the figure itself.
	/// </summary>
	public static string LivesAvailable(){
		string result = "Here are the LIVES available for this level";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Voilà le nombre de VIES dont vous disposez pour ce niveau."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Ecco le VITE a tua disposizione per questo livello.";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Diese Anzahl an Leben steht dir für das Level zur Verfügung."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Solo descubrir celdas que esconden VIDAS para el nivel."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Apenas revelar blocos. Aqui estão as VIDAS disponíveis para o nível.";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "İşte bu seviye için kullanabileceğin CANLAR."; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Oto liczba ŻYĆ dostępna na tym poziomie."; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Dit zijn de levens die je hebt voor dit niveau."; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Acestea sunt Viețile disponibile pentru acest nivel."; 
		}else{
			result = "Here are the LIVES available for this level";
		}
		
		return result;
	}
	
	
	
	
	/// <summary>
	/// Returns the win condition for the reveal-everything goal: uncover every block except the
	/// bombs. This text is separate from CantPlaceFlags. A screen that needs both the no-flags
	/// restriction and this goal has to call both methods and combine the results itself.
	/// </summary>
	public static string RevealAllBlocks(){
		string result = "Reveal all blocks, except the bombs to finish. Good Luck!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Révélez toutes les cases (sauf les bombes) pour terminer le niveau. Bonne chance !"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Per finire, rivela tutte le caselle eccetto quelle con le bombe. Buona fortuna!";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Decke alle Blöcke, abgesehen von den Bombenblöcken, auf, um das Level abzuschließen. Viel Glück!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Descubre todas las celdas, excepto las de las bombas, para terminar. ¡Buena suerte!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Revele todos os blocos, menos as bombas, para terminar. Boa sorte!";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Tamamlamak için bombalar dışında tüm blokları aç. Bol Şans! "; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Odsłoń wszystkie pola z wyjątkiem pól z bombami, aby zaliczyć poziom. Powodzenia!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Onthul alle vakjes om te voltooien, behalve de bommen natuurlijk. Veel succes!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Descoperă toate căsuțele, exceptând bombele, pentru a termina nivelul. Succes!"; 
		}else{
			result = "Reveal all blocks, except the bombs to finish. Good Luck!";
		}
		
		return result;
	}


	/// <summary>
	/// Returns the rule text for the mode in which only flags may be placed, the counterpart of
	/// CantPlaceFlags. Several translations end in a trailing space, including the French, German,
	/// Turkish and Polish ones, while the English does not. Each literal is returned exactly as
	/// written, so any trimming or spacing is left to the caller.
	/// </summary>
	public static string OnlyFlags(){
		string result = "In this game-mode you can ONLY place FLAGS";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Dans ce mode, vous pouvez UNIQUEMENT placer des DRAPEAUX. "; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "In questa modalità puoi SOLO posizionare BANDIERE.";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "In diesem Spielmodus kannst du NUR FLAGGEN setzen. ";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "En este modo de juego SOLO puedes colocar BANDERAS."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Neste modo de jogo, você pode APENAS colocar BANDEIRAS.";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Bu oyun modunda YALNIZCA BAYRAK yerleştirebilirsin. "; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "W tym trybie gry możesz TYLKO umieszczać FLAGI. "; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "In deze spelstand kun je ALLEEN VLAGGEN plaatsen."; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "În acest mod de joc poți doar sa plasezi Steaguri."; 
		}else{
			result = "In this game-mode you can ONLY place FLAGS";
		}
		
		return result;
	}
	
	
	
	
	/// <summary>
	/// Returns the caption shown beside a required flag count, asking for that many flags to be
	/// placed correctly. Like RevealThisManyArtifacts, it has no placeholder, so the count never
	/// appears inside this string.
	/// </summary>
	public static string ThisAmountOfFlags(){
		string result = "Place correctly this amount of FLAGS to complete the level! Good Luck!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Placez correctement ce nombre de DRAPEAUX pour terminer le niveau. Bonne chance !"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Per completare il livello, posiziona questo numero di BANDIERE in modo corretto! Buona fortuna!";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Platziere diese Anzahl an Flaggen korrekt, um das Level abzuschließen. Viel Glück!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Coloca correctamente todas estas BANDERAS para completar el nivel. ¡Buena suerte!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Colocar BANDEIRAS para completar o nível. Boa sorte!";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Seviyeyi tamamlamak için şu sayıda BAYRAĞI doğru şekilde yerleştir. Bol Şans!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Umieść poprawnie wskazaną liczbę FLAG, aby zaliczyć poziom! Powodzenia!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Plaats zoveel VLAGGEN op de juiste plaats om het niveau te voltooien! Veel succes!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Plasează corect acest numar de Steaguri pentru a completa nivelul! Succes!"; 
		}else{
			result = "Place correctly this amount of FLAGS to complete the level! Good Luck!";
		}
		
		return result;
	}
	
	
	
	
	
	/// <summary>
	/// Returns the reward text for quick-play levels, which says coins are earned on each finish.
	/// No amount appears in any language. The method only returns text, so editing it cannot change
	/// what is actually awarded.
	/// </summary>
	public static string EarnCoinsFinishQuickplay(){
		string result = "Earn coins each time you finish a Quick-Play level. Good Luck!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Gagnez des pièces dès que vous terminez un niveau en mode Partie rapide. Bonne chance !"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Ottieni monete ogni volta che completi un livello di Gioco rapido. Buona fortuna!";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Erhalte Münzen für jedes abgeschlossene Quick-Play Level.  Viel Glück!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Consigue monedas por cada partida rápida que completes. ¡Buena suerte!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Ganhe moedas para cada vez que terminar um nível do 'Jogo rápido'. Boa sorte!";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Her Hýzlý-Oyun kademesi bitiriþinizde para kazanýn. Ýyi þanslar!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Za każde ukończenie poziomu Quick-Play otrzymasz monety. Powodzenia!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Elke keer als je een Snel spelen-niveau voltooit, verdien je munten. Veel succes!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Câștigă monede de fiecare dată când termini un nivel de 'Joc Rapid'. Succes!"; 
		}else{
			result = "Earn coins each time you finish a Quick-Play level. Good Luck!";
		}
		
		return result;
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Returns the daily-quest reward text, and every version states the figure 3. The number is
	/// written into each of the eleven literals (nine translations plus the English text, which
	/// appears twice) rather than passed in. Changing the amount shown to players means editing all
	/// eleven strings, and the method has no parameter for supplying a different amount.
	/// </summary>
	public static string Earn3CoinsForDaily(){
		string result = "Earn 3 coins each time you finish the Daily Quest. Good Luck!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Gagnez 3 pièces dès que vous terminez une quête quotidienne. Bonne chance !"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Ottieni 3 monete ogni volta che completi una Missione giornaliera. Buona fortuna!";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Erhalte 3 Münzen für jede abgeschlossene tägliche Aufgabe. Viel Glück!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Consigue 3 monedas por cada misión diaria que completes. ¡Buena suerte!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Ganhe 3 moedas cada vez que terminar a 'Missão diária'. Boa sorte!";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Her Günlük Görev bitiriþinizde 3 para kazanýn. Ýyi þanslar!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Za każde ukończenie poziomu Daily Quest otrzymasz 3 monety. Powodzenia!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Elke keer als je een Dagelijkse missie voltooit, verdien je 3 munten. Veel succes!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Câștigă 3 monede de fiecare dată când termini o Misiune Zilnică. Succes!"; 
		}else{
			result = "Earn 3 coins each time you finish the Daily Quest. Good Luck!";
		}
		
		return result;
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Returns the tutorial prompt to tap an empty square to uncover it. TapOnEmptySquare returns
	/// the same wording for every language except German, where its sentence has a comma before
	/// "um". A change to one method's text does not carry over to the other.
	/// </summary>
	public static string TapEmptySquare(){
		string result = "Tap the EMPTY square to uncover";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Touchez la case VIDE pour la révéler."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Tocca la casella VUOTA per rivelarla";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Tippe auf das LEERE Feld um zu starten"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Toca la celda VACÍA para descubrirla."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Toque no quadrado VAZIO para revelá-lo";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Açmak için BOÞ bir kareye týklayýn"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Dotknij PUSTEGO pola, aby je odkryć"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Tik op een LEEG vakje om het te openen"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Apasă pe Pătrățelul gol pentru a-l dezvălui."; 
		}else{
			result = "Tap the EMPTY square to uncover";
		}
		
		return result;
	}
	/// <summary>
	/// Returns the prompt explaining that tapping and holding places a flag. The method only
	/// supplies wording; how long a press must last to count as a hold is not decided here.
	/// </summary>
	public static string TapandHold(){
		string result = "Tap and Hold to place a Flag";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Maintenez appuyé pour placer un drapeau."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Tocca e tieni premuto per posizionare una bandiera";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Halte gedrückt, um eine Flagge zu setzen"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Mantenla seleccionada para colocar una bandera."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Toque e mantenha pressionado para colocar uma Bandeira";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Týklayýp basýlý tutarak Bayrak yerleþtirin"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Dotknij i przytrzymaj, aby umieścić flagę"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Tik en houd vast om een vlag te plaatsen"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Apasă si Ține Apăsat pentru a plasa un Steag"; 
		}else{
			result = "Tap and Hold to place a Flag";
		}
		
		return result;
	}
	/// <summary>
	/// Returns the goal text for a level won by placing every flag correctly. The English literal
	/// joins its two clauses with a semicolon, and the translations punctuate in their own ways.
	/// Each string is returned exactly as stored, with no formatting applied.
	/// </summary>
	public static string HereIsTheGoal(){
		string result = "Here is the Goal; Place all flags correctly to complete the level!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Voici votre objectif. Placez correctement tous les drapeaux pour terminer le niveau !"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Ecco l'obiettivo di gioco: posiziona tutte le bandiere in modo corretto per completare il livello!";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Das ist das Ziel: Setze alle Flaggen korrekt um das Level abzuschließen!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "El objetivo consiste en colocar todas las banderas correctamente para completar el nivel!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "O Objetivo é colocar todas as bandeiras corretamente para concluir o nível.";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Amacýmýz þudur: kademeyi tamamlayabilmek için tüm bayraklarý doðru bir þekilde yerleþtirmek!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Umieść poprawnie wszystkie flagi, aby zaliczyć poziom!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Dit is het doel: plaats alle vlaggen correct om het niveau te voltooien!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Uite obiectivul; Plasează toate Stagurile corect pentru a termina nivelul!"; 
		}else{
			result = "Here is the Goal; Place all flags correctly to complete the level!";
		}
		
		return result;
	}
	/// <summary>
	/// Returns the prompt to tap stardust for extra points. No point value appears in any of the
	/// strings, so this text stays accurate whatever bonus is actually granted.
	/// </summary>
	public static string TapOnTheStardust(){
		string result = "Tap on the stardust to get Extra Points";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Touchez la poussière d'étoile pour gagner des points bonus."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Tocca la polvere di stelle per ottenere punti extra";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Tippe auf den Sternenstaub um Extrapunkte zu sammeln"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Toca el polvo estelar para conseguir puntos adicionales."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Toque na poeira estelar para ganhar pontos extras";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Fazladan puan almak için Yýldýztozu'na týklayýn"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Dotknij pyłu gwiezdnego, aby zyskać dodatkowe punkty"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Tik op de Sterrenstof voor extra punten"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Apasă pe Praful de Stele pentru a primi Puncte Bonus."; 
		}else{
			result = "Tap on the stardust to get Extra Points";
		}
		
		return result;
	}
	
	/// <summary>
	/// A second lookup for the tap-an-empty-square prompt. Its table matches TapEmptySquare entry
	/// for entry except at the German branch below.
	/// </summary>
	public static string TapOnEmptySquare(){
		string result = "Tap the EMPTY square to uncover";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Touchez la case VIDE pour la révéler."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Tocca la casella VUOTA per rivelarla";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			// This German literal is the only one that differs from TapEmptySquare's table: it has
			// a comma after "Feld".
			result = "Tippe auf das LEERE Feld, um zu starten"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Toca la celda VACÍA para descubrirla."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Toque no quadrado VAZIO para revelá-lo";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Açmak için BOÞ bir kareye týklayýn"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Dotknij PUSTEGO pola, aby je odkryć"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Tik op een LEEG vakje om het te openen"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Apasă pe Pătrățelul gol pentru a-l dezvălui."; 
		}else{
			result = "Tap the EMPTY square to uncover";
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns the tutorial text for the shield power-up, which protects the player when a bomb is
	/// detonated. The German entry is the longest in this table. It adds that the shield covers a
	/// single detonating bomb, which matches the "protects you once" wording in Rules.
	/// </summary>
	public static string ActivateShieldPower(){
		string result = "Activate Shield power-up; it will protect if you detonate a bomb!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Activez le bonus Bouclier. Il vous protégera si vous déclenchez une bombe !"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Attiva il potenziamento Scudo: ti proteggerà nel caso in cui dovesse esplodere una bomba!";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Aktiviere das Power-Up Schild; es wird dich vor EINER detonierenden Bombe beschützen, solltest du einmal falsch liegen!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Activa el potenciador Escudo para que te proteja si detonas una bomba."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Ative o poder do Escudo. Ele o protegerá caso detone uma bomba!";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Kalkan güçlendiricisini etkinleþtirin; bir bomba tetiklediðinizde bu sizi koruyacaktýr!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Aktywuj tarczę; ochroni Cię, gdy zdetonujesz bombę!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Activeer de power-up Schild. Die beschermt je als er een bom ontploft!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Activează puterea Scut; te va proteja dacă detonezi o bombă!"; 
		}else{
			result = "Activate Shield power-up; it will protect if you detonate a bomb!";
		}
		
		return result;
	}
	
	
	
	
	
	
	/// <summary>
	/// Returns the prompt to select the radar power-up. Its wording is completed by
	/// UncoverBlocksForSeconds ("Now press here to reveal the blocks for a few seconds"). The two
	/// methods share no state, so the order of these steps is kept only by the order in which
	/// callers display them.
	/// </summary>
	public static string TapOnRadar(){
		string result = "Tap on Radar power-up to select it";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Touchez le bonus Radar pour le sélectionner."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Tocca il potenziamento Radar per selezionarlo";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Tippe auf das Power-Up Radar, um es auszuwählen"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Toca el potenciador Radar para seleccionarlo."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Toque no poder do Radar para selecioná-lo";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Seçmek için Radar güçlendiricisine týklayýn"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Dotknij radaru, aby wybrać go"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Tik op de power-up Radar om hem te selecteren"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Apasă pe puterea Radar pentru a o selecta."; 
		}else{
			result = "Tap on Radar power-up to select it";
		}
		
		return result;
	}


	
	/// <summary>
	/// Returns the follow-up prompt that reveals blocks for a few seconds. No language gives the
	/// duration as a number, so the text does not need to change if the timing changes. The German
	/// entry describes choosing a cell and seeing it and its neighbours briefly, which is how Rules
	/// describes the radar.
	/// </summary>
	public static string UncoverBlocksForSeconds(){
		string result = "Now press here to reveal the blocks for a few seconds!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Appuyez maintenant ici pour révéler les cases pendant quelques secondes."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Ora tocca qui per rivelare le caselle per qualche secondo";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Jetzt wähle eine Zelle um sowohl die Zelle als auch die umliegenden Zellen für einen Augenblick aufzuzeigen"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Ahora toca aquí para descubrir las celdas brevemente."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Agora toque aqui para revelar os blocos por alguns segundos";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Þimdi de birkaç saniye boyunca kutularý açýk görebilmek için buraya týklayýn"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Teraz dotknij tutaj, aby odkryć pola na kilka sekund"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Tik nu hier om de vakjes een paar seconden te bekijken"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Acum apasă aici pentru a descoperi căsuțele pentru câteva secunde!"; 
		}else{
			result = "Now press here to reveal the blocks for a few seconds!";
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns the short congratulation that tells the player to finish the level. The English
	/// version, "Great! Now finish the level!", is 28 characters, among the shortest texts in this
	/// class.
	/// </summary>
	public static string NowFinishLevel(){
		string result = "Great! Now finish the level!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Super ! Terminez à présent le niveau !"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Ottimo! Ora completa il livello!";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Großartig! Jetzt beende das Level!"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "¡Genial! Ahora completa el nivel"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Muito bem! Agora termine o nível!";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Harika! Þimdi kademeyi bitirin!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Świetnie! Teraz ukończ poziom!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Geweldig! Maak nu het niveau af!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Super! Acum termină nivelul!"; 
		}else{
			result = "Great! Now finish the level!";
		}
		
		return result;
	}
	
	
	







	/// <summary>
	/// Returns the prompt to select the vertical power-up. The translations name it differently,
	/// for example "Explosion verticale" in French and "Vertikaler Blaster" in German. Those names
	/// match the ones used in Rules for the same language. Renaming a power-up in one method
	/// without the other would show two names for the same thing.
	/// </summary>
	public static string TapOnVerticalPowerup(){
		string result = "Tap on Vertical power-up to select it";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Touchez le bonus Explosion verticale pour le sélectionner."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Tocca il potenziamento Esplosione verticale per selezionarlo";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Wähle Vertikaler Blaster aus"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Toca el potenciador Estallido vertical para seleccionarlo."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Toque no poder Vertical para selecioná-lo";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Dikey güçlendiriciyi týklayarak seçin"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Dotknij wzmocnienia Pionowy wybuch, aby wybrać go"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Tik op de power-up Verticale straal om hem te selecteren"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Apasă pe puterea Verticală pentru a o selecta."; 
		}else{
			result = "Tap on Vertical power-up to select it";
		}
		
		return result;
	}
	/// <summary>
	/// Returns the prompt to select the horizontal power-up. Several translations open with a word
	/// for "now" (French "à présent", Italian "Ora", German "Jetzt") while the English does not. In
	/// those languages the text reads as the step that follows the vertical prompt.
	/// </summary>
	public static string TapOnHorizontalPowerup(){
		string result = "Tap on Horizontal power-up to select it";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Touchez à présent le bonus Explosion horizontale pour le sélectionner."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Ora tocca il potenziamento Esplosione orizzontale per selezionarlo";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Jetzt wähle Horizontaler Blaster aus"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Toca el potenciador Estallido horizontal para seleccionarlo."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Agora toque no poder Horizontal para selecioná-lo";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Þimdi de Yatay güçlendiriciyi týklayarak seçin"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Teraz dotknij wzmocnienia Poziomy wybuch, aby wybrać go"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Kies nu de power-up Horizontale straal door erop te tikken"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Apasă pe puterea Orizontală pentru a o selecta."; 
		}else{
			result = "Tap on Horizontal power-up to select it";
		}
		
		return result;
	}
	/// <summary>
	/// Returns the prompt to select the square power-up. English calls it Square, while some
	/// translations use a round or radial name, such as French "Explosion circulaire" and Italian
	/// "Esplosione radiale", matching the radial blast listed in Rules. The German entry begins
	/// with "Schließlich", marking it as the last of the three selection prompts.
	/// </summary>
	public static string TapOnSquarePowerup(){
		string result = "Tap on Square power-up to select it";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Touchez le bonus Explosion circulaire pour le sélectionner."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Tocca il potenziamento Esplosione radiale per selezionarlo";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Schließlich wähle 4-Eck Blaster aus"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Toca el potenciador Estallido radial para seleccionarlo."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Toque no poder Quadrado para selecioná-lo";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Dairesel güçlendiriciyi týklayarak seçin"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Dotknij wzmocnienia Kwadrat, aby wybrać go"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {

			result = "Tik op de power-up Ringstraal om hem te selecteren"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Apasă pe puterea Pătrat pentru a o selecta."; 
		}else{
			result = "Tap on Square power-up to select it";
		}
		
		return result;
	}






	/// <summary>
	/// Returns the explanation for using the vertical power-up: it reveals four squares above and
	/// four below the selected cell. Worked through, the described area is the selected cell plus 4
	/// above plus 4 below, a column of 9 cells. Rules gives the same reach. The figure four is
	/// written into every translation rather than taken from a shared value.
	/// </summary>
	public static string UseVerticalPowerup(){
		string result = "Tap here to use the Vertical power-up; it will reveal four squares above and below the selected cell!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Appuyez ici pour utiliser le bonus Explosion verticale. Il révélera quatre cases au-dessus et en dessous de celle sélectionnée !"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Tocca qui per usare l'Esplosione verticale: rivelerà quattro caselle sopra e quattro sotto alla casella selezionata!";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Tippe hier, um das Power-Up zu benutzen. Sowohl die Zelle als auch 4 Zellen Darüber und Darunter werden aufgedeckt"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Toca aquí para activar el Estallido vertical, que descubrirá cuatro celdas por encima y por debajo de la que selecciones."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Toque aqui para usar o poder Vertical. Ele revela quatro quadrados acima e abaixo da célula selecionada.";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Buraya týklayarak Dikey güçlendiriciyi kullanýn; seçilen hücrenin üzerindeki ve altýndaki dörder hücreyi açacaktýr!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Dotknij tutaj, aby użyć wzmocnienia Pionowy wybuch; spowoduje to odsłonięcie czterech pól nad polem i czterech pod nim!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Tik hier om de power-up te gebruiken. Zo onthul je de vier vakjes boven en onder het gekozen vakje!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Apasă aici pentru a folosi puterea Verticală; aceasta va descoperi patru căsuțe deasupra și dedesubtul căsuței selectate!"; 
		}else{
			result = "Tap here to use the Vertical power-up; it will reveal four squares above and below the selected cell!";
		}
		
		return result;
	}
	/// <summary>
	/// The horizontal counterpart of UseVerticalPowerup: four squares to the left and four to the
	/// right, so the described area is a row of 1 + 4 + 4 = 9 cells. The reach is stated in each
	/// literal, so changing it in the text means editing every translation here and in Rules.
	/// </summary>
	public static string UseHorizontalPowerup(){
		string result = "Tap here to use the Horizontal power-up; it will reveal four squares to the left and right of the selected cell!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Appuyez ici pour utiliser le bonus Explosion horizontale. Il révélera quatre cases à gauche et à droite de celle sélectionnée !"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Tocca qui per usare l'Esplosione orizzontale: rivelerà quattro caselle a sinistra e quattro a destra della casella selezionata!";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Tippe hier, um das Power-Up zu benutzen. Sowohl die Zelle als auch 4 Zellen zur Linken und zur Rechten werden aufgedeckt"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Toca aquí para activar el Estallido horizontal, que descubrirá cuatro celdas a la izquierda y a la derecha de la que selecciones."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Toque aqui para usar o poder Horizontal. Ele revela quatro quadrados para a esquerda e para a direita da célula selecionada!";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Buraya týklayarak Yatay güçlendiriciyi kullanýn; seçilen hücrenin saðýndaki ve solundaki dörder hücreyi açacaktýr!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Dotknij tutaj, aby użyć wzmocnienia Poziomy wybuch; spowoduje to odsłonięcie czterech pól na lewo od pola i czterech na prawo od niego!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Tik hier om de power-up te gebruiken. Zo onthul je de vier vakjes links en rechts van het gekozen vakje!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Apasă aici pentru a folosi puterea Orizontală; aceasta va descoperi patru căsuțe la stânga și la dreapta căsuței selectate!"; 
		}else{
			result = "Tap here to use the Horizontal power-up; it will reveal four squares to the left and right of the selected cell!";
		}
		
		return result;
	}
	/// <summary>
	/// Explains the square power-up, which reveals the cells surrounding the selected one. None of
	/// these strings gives a count. On a grid of square cells the area is the selected cell and its
	/// eight neighbours, nine cells, which the Dutch Rules text spells out as "alle acht". Rules
	/// also mentions cells of other shapes, where the neighbour count can differ.
	/// </summary>
	public static string UseSquarePowerup(){
		string result = "Tap here to use the Square power-up; it will reveal a square surrounding the selected cell!";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Appuyez ici pour utiliser le bonus Explosion circulaire. Il révélera les cases autour de celle sélectionnée !"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Tocca qui per usare l'Esplosione radiale: rivelerà tutte le caselle adiacenti a quella selezionata!";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "Tippe hier um das Power-Up zu benutzen. Sowohl die Zelle als auch alle benachbarten Zellen werden aufgedeckt"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Toca aquí para activar el Estallido radial, que descubrirá las celdas alrededor de la que selecciones."; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Toque aqui para usar o poder Quadrado. Ele revela um quadrado em volta da célula selecionada!";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Buraya týklayarak Kare güçlendiriciyi kullanýn; seçilen hücreyi çevreleyen hücreleri açacaktýr!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Dotknij tutaj, aby użyć wzmocnienia Kwadrat; spowoduje to odsłonięcie kwadratu otaczającego wybrane pole!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Tik hier om de power-up te gebruiken. Zo onthul je alle vakjes om het gekozen vakje!"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Apasă aici pentru a folosi puterea Pătrat; aceasta va descoperi un pătrat în jurul căsuței selectate!"; 
		}else{
			result = "Tap here to use the Square power-up; it will reveal a square surrounding the selected cell!";
		}
		
		return result;
	}



	/// <summary>
	/// Returns the label for a watch-video button, in capitals for every language. The capitals are
	/// stored in the literals themselves rather than produced by ToUpper, which would follow the
	/// current culture. The Turkish entry's dotted capital İ is returned exactly as written.
	/// </summary>
	public static string WheelWatchVideo(){
		string result = "WATCH VIDEO";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "REGARDER UNE VIDÉO"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "GUARDA VIDEO";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "VIDEO ANSEHEN"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "VER VÍDEO"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "ASSISTIR A UM VÍDEO";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "VİDEO'YU İZLE"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "OBEJRZYJ FILM"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "VIDEO BEKIJKEN"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "VIZUALIZEAZĂ VIDEO"; 
		}else{
			result = "WATCH VIDEO";
		}
		
		return result;
	}


	/// <summary>
	/// Returns the label for the option that doubles an effect. Nothing here applies the doubling;
	/// the method only chooses the caption for the device language.
	/// </summary>
	public static string WheelDouble(){
		string result = "DOUBLE EFFECT";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "DOUBLER LE BONUS"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "RADDOPPIA L'EFFETTO";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "EFFEKT VERDOPPELN"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "DUPLICAR EFECTO"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "DUPLICAR EFEITO";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "ETKIZI İKIZE KATLA"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "PODWÓJ EFEKT"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "EFFECT VERDUBBELEN"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "EFECT DUBLU"; 
		}else{
			result = "DOUBLE EFFECT";
		}
		
		return result;
	}



	
	
	/// <summary>
	/// Returns the full how-to-play text as one literal per language, with \r\n pairs for line
	/// breaks and blank lines between paragraphs. Unlike most short lookups, this chain has no
	/// final else. The English text assigned first simply stays in result when nothing matches,
	/// which gives the same fallback without a second copy of the long literal.
	/// </summary>
	public static string Rules(){
		// The English text lists five level goals (classic, artifact, treasure, flag, uncover) and
		// five power-ups (Shield, Radar, Vertical, Horizontal and Radial Blast). The tutorial
		// methods above describe the same power-ups in matching terms, such as four cells above
		// and below, so a description changed here also appears in those methods.
		string result = "How to play:\r\n\r\nMinesweeper is played on a grid of cells.Most cells are harmless, but some cells are booby trapped with bombs.\r\n\r\nMost of the cells are covered in the beginning of the game.The principal goal of the game is to identify all bombs and to flag those cells -without triggering a bomb of course.\r\n\r\nAn uncovered cell with one or more booby-trapped cells touching that cell displays a number that corresponds to the amount of its dangerous neighbours. Blank cells don’t have any bombs in the eight cells surrounding them.\r\n\r\nMinesweeper Universe differs from the old-fashioned Minesweeper game in that you also might encounter differently shaped cells and more interesting grid layouts.\r\n\r\nAlthough the QuickPlay levels (ideal for gathering additional gold) all follow the classic Minesweeper gameplay scheme, you may be challenged to complete a variety of level goals in the Daily Quest or in Story Mode levels:\r\n\r\n        -classic: find and flag all bombs hidden in the level\r\n-artifact: uncover a set number of artifacts hidden within the grid\r\n-treasure: discover a hidden treasure protected by a ring of bombs\r\n- flag: you cannot uncover blank cells, but have to place correct flags in order to clear the grid.Placing a flag on a blank cell detonates the bombs.\r\n- uncover:  uncover all harmless cells without having flags to help you to keep track of bombs\r\n\r\nIn Minesweeper Universe you may also use special Power-Ups to help you in your quest:\r\n\r\n- Shield: protects you once from a triggered a bomb\r\n- Radar: shows the cell plus all neighboring cells for a brief moment\r\n- Vertical Blast: uncovers the cell plus four above and four below\r\n- Horizontal Blast: uncovers the cell plus four to the left and four to the right\r\n- Radial Blast: uncovers the cell plus all surrounding cell\r\n\r\nGood luck!\r\n";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "Instructions :\r\n\r\nLe démineur se joue sur une grille composée de cases.Si la plupart des cases sont inoffensives, certaines cachent des bombes.\r\n\r\nAu début de la partie, la plupart des cases sont masquées. Votre objectif consiste a identifier les emplacements de toutes les bombes, sans en déclencher une seule bien entendu.\r\n\r\nLorsque vous révélez une case contenant un nombre, celui-ci indique la quantité de mines se trouvant dans les cases adjacentes. Lorsque vous révélez une case vide, cela signifie qu'il n'y aucune bombe dans les huit cases adjacentes.\r\n\r\nMinesweeper Universe differe du démineur traditionnel car il comporte des cases de formes différentes et des grilles plus complexes.\r\n\r\nSi les niveaux du mode Partie rapide suivent les regles du démineur classique et sont parfaits pour faire le plein d'or, vous devrez accomplir différents défis lors des niveaux de Quete quotidienne et du mode Histoire :\r\n\r\n- Classique : retrouvez toutes les bombes cachées dans le niveau.\r\n- Artefact : retrouvez un nombre défini d'artefacts cachés dans la grille.\r\n- Trésor : découvrez un trésor caché, protégé par un cercle de bombes.\r\n- Drapeau : vous ne pouvez pas révéler de cases vides, mais vous devez placer vos drapeaux correctement pour terminer la grille.Si vous placez un drapeau sur une case vide, les bombes explosent.\r\n- Découverte : identifiez toutes les cases inoffensives sans utiliser de drapeaux.\r\n\r\nMinesweeper Universe vous permet également d'utiliser des bonus spéciaux au cours de votre quete :\r\n\r\n- Bouclier : vous protege une fois d'une bombe déclenchée.\r\n- Radar : dévoile une case et celles adjacentes pendant un bref instant.\r\n- Explosion verticale : révele une case ainsi que les quatre au-dessus et en dessous.\r\n- Explosion horizontale : révele une case ainsi que les quatre de gauche et de droite.\r\n- Explosion circulaire : révele une case et toutes celles adjacentes.\r\n\r\nBonne chance !\r\n";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "Come si gioca:\r\n\r\nCampo Minato si gioca su una griglia.La maggior parte delle caselle sono innocue, tranne alcune che contengono delle bombe.\r\n\r\nAll'inizio del gioco la maggior parte delle caselle e coperta. Lo scopo principale del gioco e individuare tutte le bombe e contrassegnare le caselle in cui sono contenute... ovviamente senza farle esplodere.\r\n\r\nUna casella scoperta, adiacente a una o piu caselle contenenti una bomba, conterra un numero: esso indica la quantita di caselle vicine pericolose. Le caselle vuote indicano che nessuna delle otto caselle adiacenti contiene una bomba.\r\n\r\nMinesweeper Universe e diverso dal vecchio gioco perché potrai imbatterti anche in caselle di forme diverse e griglie piu interessanti.\r\n\r\nNonostante i livelli di Gioco rapido (ideali per raccogliere piu oro possibile) seguano tutti lo schema di gioco classico del Campo Minato, potrai affrontare sfide in cui dovrai completare una varieta di obiettivi nei livelli di Missione giornaliera o della modalita Storia:\r\n\r\n- classico: trova e contrassegna tutte le bombe nascoste nel livello\r\n- oggetti: scopri un certo numero di oggetti nascosti nella griglia\r\n- tesoro: trova un tesoro nascosto protetto da una serie di bombe\r\n- bandiere: non puoi rivelare caselle vuote, ma in questo livello dovrai posizionare le bandiere in modo corretto per completare la griglia.Se posizionerai una bandiera su una casella vuota, le bombe esploderanno.\r\n- rivela:  rivela tutte le caselle innocue senza usare le bandiere per contrassegnarle\r\n\r\nIn Minesweeper Universe puoi usare anche speciali potenziamenti durante una partita:\r\n\r\n- Scudo: ti protegge una volta dall'esplosione di una bomba\r\n- Radar: ti mostra cosa c'e nella casella scelta e in tutte quelle adiacenti per un breve lasso di tempo\r\n- Esplosione verticale: rivela la casella scelta piu quattro sopra e quattro sotto di essa\r\n- Esplosione orizzontale: rivela la casella scelta piu quattro alla sua sinistra e quattro alla sua destra\r\n- Esplosione radiale: rivela la casella scelta piu tutte quelle adiacenti\r\n\r\nBuona fortuna!\r\n";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "So wird gespielt:\r\n\r\nMinesweeper wird auf einem Gitter mit verschiedenen Zellen gespielt.Die meisten Zellen sind ungefährlich, hinter anderen können sich aber Bomben verbergen.\r\n\r\nZu Beginn sind die meisten Zellen noch nicht aufgedeckt.Das prinzipielle Ziel des Spiels ist es, alle Felder hinter denen sich Bomben verstecken, zu identifizieren und mit Flaggen zu markieren – natürlich ohne in die Bomben sie hineinzutappen.\r\n\r\nWird eine ungefährliche Zelle aufgedeckt, so erscheint meist eine Zahl.Diese gibt an wie viele Bomben sich in der direkten Umgebung dieser Zelle befinden.  Leere Zellen haben keine Bomben in ihrer direkten Umgebung.\r\n\r\nIm Gegensatz zu klassischen Minesweeper-Spielen entdeckst du in „Minesweeper Universe“ verschiedenartige Feld-Formationen und abwechslungsreiche Gitter-Layouts.\r\n\r\nWährend die QuickPlay Levels (ideal um sich zusätzliches Gold zu verdienen) nach der klassischen Minesweeper Logik gespielt werden, warten sowohl in den täglichen Aufgaben(Daily Quest) als auch im Story Modus eine Vielzahl von neuen und spannenden Level-Zielen auf dich: \r\n\r\nKlassisch:   Finde und markiere alle versteckten Bomben\r\nArtefakte:   Enthülle eine bestimmte Anzahl an versteckten Artefakten\r\nSchätze:      Entdecke einen von Bomben umgebenen Schatz\r\n-\tFlagge:        Du kannst keine leeren Zellen direkt aufdecken - stattdessen müssen die Flaggen an den richtigen Stellen auf die Bomben gesetzt werden, um so einerseits weitere ungefährliche Zellen offenzulegen und die gefährlichen Zellen zu markieren.Setzt du eine Flagge fälschlicherweise auf eine ungefährliche Zelle,  so löst dies die anderen Bomben im Level aus.\r\n       -   Aufdecken: Decke alle ungefährlichen Zellen auf, ohne dass du die helfenden Flaggen setzen darfst\r\n\r\nIn „Minesweeper Universe“ kannst du spezielle Power-Ups einsetzen, die dir bei deinem Abenteuer helfen:\r\n\r\nSchild: Beschützt dich einmalig vor einer explodierenden Bombe\r\nRadar: Zeigt dir die ausgewählte Zelle samt den umliegenden Zellen für einen kurzen Augenblick an\r\nVertikaler Blaster: Deckt sowohl die ausgewählte Zelle als auch jeweils 4 Zellen Darüber und Darunter auf\r\nHorizontaler Blaster: Deckt sowohl die ausgewählte Zelle als auch jeweils 4 Zellen zur Linken und zur Rechten auf\r\n4-Eck Blaster:  Deckt sowohl die ausgewählte Zelle als auch alle benachbarten Zellen auf\r\n\r\nViel Glück!";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "Cómo jugar:\r\n\r\nAl buscaminas se juega en un tablero con celdas.La mayoría de ellas son inofensivas, pero algunas esconden bombas trampa.\r\n\r\nCasi todas las celdas aparecen cubiertas al principio de la partida. El principal objetivo del juego es identificar todas las bombas y marcar sus casillas sin detonar los explosivos, lógicamente.\r\n\r\nLas celdas descubiertas que tocan con una o más celdas con bomba trampa muestran el número correspondiente a la cantidad de vecinas explosivas.Las celdas en blanco significan que no hay ninguna bomba en las ocho celdas de su alrededor.\r\n\r\nMinesweeper Universe es diferente al juego tradicional del buscaminas ya que presenta celdas con diferentes geometrías y tableros con distribuciones más interesantes.\r\n\r\nAunque todos los niveles de partida rápida (muy útiles para acumular oro adicional) siguen la dinámica clásica del buscaminas, podrás completar una amplia selección de objetivos de nivel más desafiantes en las misiones diarias o en los niveles del modo Historia:\r\n\r\n- Clásico: encuentra y senaliza todas las bombas ocultas en el nivel.\r\n- Artefacto: descubre un número concreto de artefactos ocultos por el tablero.\r\n- Tesoro: encuentra un tesoro oculto protegido por un círculo de bombas.\r\n- Bandera: no podrás descubrir celdas en blanco, pero tendrás que colocar las banderas en las celdas correctas para completar el tablero. Si plantas una bandera en una celda en blanco, se detonarán todas las bombas.\r\n- Descubierto:  descubre todas las celdas inofensivas sin la ayuda de banderas que senalicen las bombas.\r\n\r\nEn Minesweeper Universe también podrás beneficiarte de potenciadores especiales durante tus misiones:\r\n\r\n- Escudo: te protege una vez contra una bomba detonada.\r\n- Radar: descubre una celda y todas sus celdas colindantes durante un breve momento.\r\n- Estallido vertical: descubre una celda y las cuatro celdas tanto superiores como inferiores.\r\n- Estallido horizontal: descubre una celda y las cuatro celdas que tiene tanto a la derecha como a la izquierda.\r\n- Estallido radial: descubre una celda y todas las celdas que la rodean.\r\n\r\n!Buena suerte!\r\n";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "Como jogar:\r\n\r\nJoga-se Campo Minado em uma grade de células.A maioria das células é segura, mas algumas delas tem uma bomba escondida.\r\n\r\nA maioria das células aparece coberta no começo do jogo.O objetivo principal do jogo é identificar todas as bombas e colocar uma bandeira sobre essas células, sem pisar em uma bomba, é claro.\r\n\r\nUma célula revelada com uma ou mais células com bomba adjacentes mostra um número que corresponde a quantidade de bombas adjacentes.As células em branco nao tem nenhuma bomba nas oito células adjacentes.\r\n\r\nA diferença do Minesweeper Universe para o Campo Minado clássico é que voce também pode encontrar células de formatos diferentes e grades mais interessantes.\r\n\r\nEmbora todos os níveis do \"Jogo rápido\" (ideais para ganhar mais ouro) sigam o estilo de jogo do Campo Minado clássico, voce pode ser desafiado a cumprir vários objetivos na \"Missao diária\" ou no \"Modo história\":\r\n\r\n- clássico: encontre e coloque uma bandeira em todas as bombas escondidas no nível\r\n- artefato: revele uma determinada quantidade de artefatos escondidos na grade\r\n- tesouro: descubra um tesouro escondido protegido por um anel de bombas\r\n- bandeira: voce nao pode revelar células em branco, mas tem de colocar as bandeiras corretamente para vencer o nível.Colocar uma bandeira sobre uma célula em branco detona as bombas.\r\n- revelar:  revelar todas as células seguras sem ter bandeiras para ajudá-lo a marcar as bombas\r\n\r\nEm Minesweeper Universe, voce também pode usar Poderes especiais para ajudá-lo em suas missoes:\r\n\r\n- Escudo: protege uma vez contra uma bomba\r\n- Radar: mostra a célula e  todas as células adjacentes por um breve momento\r\n- Explosao vertical: revela a célula e mais quatro acima e quatro abaixo\r\n- Explosao horizontal: revela a célula e mais quatro para a esquerda e quatro para a direita\r\n- Explosao radial: revela a célula e todas as células adjacentes\r\n\r\nBoa sorte!\r\n";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "Nasýl oynanýr:\r\n\r\nMinesweeper hücrelerden olu? an bir ýzgara üzerinde oynanýr.Hücrelerin ço? u zararsýzdýr ama bazý hücrelere bombalý tuzaklar dö? enmi?tir.\r\n\r\n Oyunun ba?ýnda hücrelerin ço? u kapalý haldedir. Oyunun temel amacý, tüm bombalarýn yerlerini belirleyip üzerlerine bayrak koymaktýr, elbette bunu bombalarý tetiklemeden yapmanýz gerekiyor.\r\n\r\n Açýk bir hücrenin üzerindeki rakam, o hücrenin kom? usu olan bubi tuza? ý gizlenmi?, bir veya daha fazla sayýdaki tehlikeli hücre miktarýný gösterir.Siyah hücreler, onlarý çevreleyen sekiz hücrenin hiç birinde bomba ta?ýmamaktadýr.\r\n\r\n Minesweeper Universe, eski moda mayýn tarlasý oyunundan farklýdýr. Bu oyunda farklý? ekillerde hücrelerle ve daha ilgi çekici ýzgara tasarýmlarýyla kar?ýla? abilirsiniz.\r\n\r\n Hýzlý-Oyun (fazladan altýn toplamak için idealdir) kademelerinin tümü klasik mayýn tarlasý oyununun oynaný? düzenine sahiptir.Bunun yanýnda Günlük Görev veya Hikaye Modu kademelerinde de çe? itli kademe amaçlarýný tamamlama mücadelesi verebilirsiniz:\r\n\r\n- klasik: Kademedeki tüm gizli bombalarý bulun ve üzerlerine bayrak dikin\r\n- eser: ýzgara içinde gizlenmi? belli bir sayýdaki eserleri ortaya çýkarýn\r\n- hazine: bir bomba halkasý tarafýndan korunan gizli bir hazineyi bulun\r\n- bayrak: siyah hücreleri açamazsýnýz ama ýzgarayý temizlemek için do? ru bayraklarý yerle? tirmeniz gerekir.Bo? bir hücreye bayrak koydu? unuzda bombalar patlar.\r\n  - açý? a çýkar: bombalarýn izini sürmenize yardýmcý olan bayraklar olmadan tüm zararsýz hücreleri açý? a çýkarýn\r\n\r\n  Minesweeper Universe görevlerinizde size yardýmcý olacak özel GÜÇLENDÝRÝCÝLER de kullanabilirsiniz:\r\n\r\n- Kalkan: tetiklenen bir bombadan bir kez sizi korur\r\n  - Radar: kýsa bir süre boyunca bir hücreyi kom? ularýyla beraber gösterir\r\n- Dikey Darbe: bir hücreyi, altýndaki ve üstündeki dörder hücreyle birlikte açar\r\n  - Yatay Darbe: bir hücreyi, sa? ýndaki ve solundaki dörder hücreyle birlikte açar\r\n- Kare Darbe: bir hücreyi, onu çevreleyen di? er hücrelerle birlikte açar\r\n\r\n  Ýyi ?anslar!\r\n";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "Zasady gry:\r\n\r\nSaper jest rozgrywany na planszy złożonej z pól. Większość pól jest niegroźna, ale niektóre zawierają bomby.\r\n\r\nNa początku gry większość pól jest ukryta. Głównym celem gry jest wykrycie wszystkich bomb i oflagowanie pól, na których się znajdują, rzecz jasna bez detonowania jakiejkolwiek z nich.\r\n\r\nNa odsłoniętym polu, które przylega do jednego lub więcej pól z bombami, wyświetlana jest liczba niebezpiecznych sąsiadów. Puste pole oznacza, że żadne z ośmiu pól wokół nich nie zawiera bomby.\r\n\r\nMinesweeper Universe różni się od klasycznej gry Saper tym, że można napotkać pola o innych kształtach i ciekawsze układy plansz. \r\n\r\nChociaż wszystkie poziomy QuickPlay (idealne do zbieranie dodatkowego złota) mają układ z klasycznej gry Saper, możesz otrzymać zaproszenie do wykonania szeregu zadań na poziomach Daily Quest lub Story Mode: \r\n\r\n- klasyczne: znajdź i oflaguj wszystkie bomby ukryte na poziomie\r\n- artefakt: odkryj określoną liczbę artefaktów ukrytych na planszy\r\n- skarb: odkryj ukryty skarb chroniony przez krąg bomb\r\n- flaga: aby zaliczyć planszę, musisz poprawnie oflagować pola, bez możliwości odkrywania pustych pól. Umieszczenie flagi na pustym polu detonuje bombę.\r\n- odsłonięcie:  odsłoń wszystkie bezpieczne pola bez używania flag do pomocy w śledzeniu bomb\r\n\r\nMinesweeper Universe zawiera także specjalne wzmocnienia, które pomogą Ci w grze:\r\n\r\n- Tarcza: chroni przed zdetonowaną bombą\r\n- Radar: odkrywa na chwilę dane pole i wszystkie sąsiednie pola\r\n- Pionowy wybuch: odkrywa dane pole, a także cztery pola nad nim i cztery pola pod nim\r\n- Poziomy wybuch: odkrywa dane pole, a także cztery pola na lewo i cztery pola na prawo od niego\r\n- Promienny wybuch: odkrywa dane pole oraz wszystkie sąsiednie pola\r\n\r\nPowodzenia!\r\n";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "Het spel spelen:\r\n\r\nHet speelveld van Mijnenveger is een raster met vakjes.De meeste vakjes zijn ongevaarlijk, maar onder sommige vakjes zitten bommen verstopt.\r\n\r\nIn het begin van het spel zijn de meeste vakjes bedekt.Het doel van het spel is om te ontdekken onder welke vakjes bommen verstopt zitten en die te markeren met vlaggetjes (zonder de bommen af te laten gaan natuurlijk).\r\n\r\nIn een onthuld vakje dat grenst aan een of meer bommen, wordt met een getal aangegeven aan hoeveel gevaarlijke vakjes het grenst.Als een vakje leeg is, zitten er onder de acht aangrenzende vakjes geen bommen.\r\n\r\nMinesweeper Universe is anders dan het ouderwetse spel Mijnenveger.De vakjes zijn niet meer alleen vierkant, wat veel uitdagendere speelvelden mogelijk maakt.\r\n\r\nAlle Snel spelen-niveaus (ideaal om extra goud te verzamelen) zijn ontworpen volgens het schema van het klassieke Mijnenveger.In de Dagelijkse missie- en Verhaalmodus-niveaus kom je verschillende uitdagingen tegen:\r\n\r\n- klassiek: zoek en markeer alle bommen in het niveau\r\n- artefact: vind een bepaald aantal artefacten die verborgen liggen in het speelveld\r\n- schat: ontdek een verborgen schat die beschermd wordt door een ring van bommen\r\n- vlag: je kunt geen lege vakjes openen, maar moet op de juiste plekken vlaggen plaatsen om het speelveld leeg te spelen.Als je een vlag op een leeg vakje plaatst, ontploffen de bommen.\r\n- openen:  open alle veilige vakjes zonder vlaggen te gebruiken om bommen te markeren\r\n\r\nIn Minesweeper Universe kun je ook speciale Power-ups gebruiken om je te helpen:\r\n\r\n- Schild: beschermt je tegen één ontploffende bom\r\n- Radar: laat je kort een vakje en alle aangrenzende vakjes zien\r\n- Verticale straal: opent een vakje en vier vakjes erboven en eronder\r\n- Horizontale straal: opent een vakje en vier vakjes links en rechts ervan\r\n- Ringstraal: opent een vakje en alle acht vakjes eromheen\r\n\r\nVeel succes!\r\n";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "Cum se joacă:\r\n\r\nMinesweeper este jucat pe o matrice de căsuțe. Majoritatea căsuțelor sunt inofensive, dar unele căsuțe sunt capcane cu bombe.\r\n\r\nMajoritatea căsuțelor sunt acoperite la începului jocului. Scopul principal al jocului este de a identifica toate bombele cu ajutorul steagurilor -fără a detona bombele, bineînțeles.\r\n\r\nO căsuță descoperită cu una sau mai multe bombe aflate în căsuțele adiacente va afișa un număr ce corespunde cu numărul de vecini pericoluși. Căsuțele goale nu au bombe în vecinătatea acestora.\r\n\r\nMinesweeper Universe diferă față de vechiul joc de Minesweeper prin faptul ca poți întâlni căsuțe cu forme diferite sau table de joc aranjate în moduri interesante.\r\n\r\nDeși nivelele de 'Joc Rapic' (ideale pentru colectarea de aur suplimentar) respectă modul de joc Minesweeper clasic, există posibilitatea să fi provocat în completarea unor varietăți de scopuri în Misiunile Zilnice sau în nivelele din Modul Poveste:\r\n\r\n        -clasic: găsește și pune steaguri pe toate bombele ascunse din nivel\r\n-artefact: descoperă un anumit număr de artefacte ascunse pe tabla de joc\r\n-comoară: descoperă o comoară ascunsă protejată de un inel de bombe\r\n-steag: nu poți descoperi celule goale, trebuie să plasezi corect steagurile pentru a completa nivelul. Plasarea greșită a unui steag pe o căsuță goală va detona bombele.\r\n-descopera: descoperă toate căsuțele inofensive fără ajutorul steagurilor pentru a ține evidența bombelor\r\n\r\nÎn Minesweeper Universe poți de asemenea folosi Puteri Speciale pentru a te ajuta în misiune:\r\n\r\n- Scut: te protejează o data împotriva detonării unei bombe\r\n- Radar: arată atât căsuța cât și căsuțele înconjurătoare pentru un scurt moment\r\n- Explozie Verticală: descoperă atât căsuța cât și patru căsuțe deasupra și dedesubtul celei selectate\r\n- Explizie Orizontală: descoperă atât căsuța cât și patru căsuțe la stânga și la dreapta celei selectate\r\n- Explozie Radială: descoperă atât căsuța cât și căsuțele înconjurătoare\r\n\r\nSucces!\r\n";
		}
		
		
		
		
		
		// Every path reaches this return with either the English default or one of the nine
		// translations, never null.
		return result;
	}
	
	
	
	
	/// <summary>
	/// Returns the label for removing a penalty. It belongs with WheelWatchVideo and WheelDouble as
	/// a short capitalised caption, and all three use the same nine-language chain with an English
	/// fallback. A language added to only one of them would leave labels in two languages on the
	/// same screen.
	/// </summary>
	public static string WheelRemove(){
		string result = "REMOVE PENALTY";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString())) {	
			result = "SUPPRIMER LA PÉNALITÉ"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Italian.ToString ())) {	
			result = "RIMUOVI PENALITÀ";
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.German.ToString ())) {	
			result = "STRAFE ENTFERNEN"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Spanish.ToString ())) {	
			result = "REVOCAR PENALIZACIÓN"; 
		} else if (Application.systemLanguage.ToString ().Equals (PossibleLanguages.Portuguese.ToString ())) {	
			result = "REMOVER PENALIDADE";
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString())) {	
			result = "CEZAYI KALDIR"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString())) {	
			result = "USUŃ KARĘ"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString())) {	
			result = "STRAF VERWIJDEREN"; 
		} else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString())) {	
			result = "ELIMINĂ PENALIZAREA"; 
		}else{
			result = "REMOVE PENALTY";
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns the caption "Continue", translated only for German devices. Every other language,
	/// including the eight others handled elsewhere in this class, gets the English word. No else
	/// branch is needed because the default already covers them. On a French device the single
	/// German test fails and "Continue" is returned.
	/// </summary>
	public static string Continue(){
		string result = "Continue";
		
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.German.ToString())) {	
			result = "Weiter";
		}
		
		return result;
	}

	/// <summary>
	/// Builds the body text of a feedback email: a template in the device language with three
	/// headings, each followed by three dash lines, then a fixed English developer-information
	/// block. Line breaks are written twice. %0D%0A is the percent-encoded carriage return and line
	/// feed used in URLs, while the literal \r\n breaks lines in plain text. The device language
	/// selects only the template; the appended block is the same for every device.
	/// </summary>
	static public string EmailForm()
	{
		// The English template is assigned first, and there is no trailing else below, so any
		// language without a branch keeps this text.
		string result =
			"Thank you for supporting us. With your information, you're helping us to continually improve our games.%0D%0A\r\n" +
			"%0D%0A\r\n" +
			"What I like about the game:%0D%0A\r\n" +
			"%0D%0A\r\n" +
			"-%0D%0A\r\n" +
			"-%0D%0A\r\n" +
			"-%0D%0A\r\n" +
			"%0D%0A\r\n" +
			"What I don't like as much about the game:%0D%0A\r\n" +
			"%0D%0A\r\n" +
			"-%0D%0A\r\n" +
			"-%0D%0A\r\n" +
			"-%0D%0A\r\n" +
			"%0D%0A\r\n" +
			"What I'd like to share with you (Suggestions/Ideas/Other):  %0D%0A\r\n" +
			"%0D%0A\r\n" +
			"-%0D%0A\r\n" +
			"-%0D%0A\r\n" +
			"-%0D%0A\r\n" +
			"%0D%0A\r\n" +
			"The information below is for our programmers and doesn't contain any personal data.%0D%0A\r\n" +
			"After you've formulated your feedback, please press the send button in your email client so that we can receive your feedback.%0D%0A\r\n";

		// Each template is written as many short literals joined with +. Constant strings combined
		// this way form a single constant, so splitting the text line by line costs nothing at run
		// time and keeps each form line readable.
		if (Application.systemLanguage.ToString().Equals(PossibleLanguages.French.ToString()))
		{
			// The French, Italian, Turkish and Polish templates end their last sentence with no
			// %0D%0A and no \r\n. For those languages, only the single \r\n at the start of the
			// appended block separates the template from the developer information.
			result =
				"Merci pour votre participation et votre soutien. Grâce à vos informations, vous nous aidez à améliorer constamment nos jeux.%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Ce qui me plaît dans le jeu:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Ce qui me plaît moins dans le jeu:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Ce que j'ai à dire (suggestions / idées / autres) :%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"Les informations ci-dessous sont destinées à nos programmeurs et ne contiennent aucune donnée personnelle.%0D%0A\r\n" +
				"Après avoir entré vos commentaires, n'oubliez pas d'appuyer sur le bouton d'envoi de votre client de messagerie afin de nous les partager.";
		}
		else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Italian.ToString()))
		{
			result =
				"Grazie per il tuo sostegno. Con le informazioni che ci fornisci, ci aiuti a migliorare i nostri giochi giorno dopo giorno.%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Quello che mi piace del gioco:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Quello che mi piace meno del gioco:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Quello che vorrei condividere con voi(suggerimenti / idee / altro):%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"Le informazioni qui sotto sono destinate ai nostri programmatori e non contengono dati personali.%0D%0A\r\n" +
				"Dopo aver scritto il tuo parere, premi il pulsante invia nel tuo client di posta, in modo che possiamo ricevere le tue opinioni.";
		}
		else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.German.ToString()))
		{
			result =
				"Vielen Dank, dass Sie uns unterstützen. Mit ihren Informationen helfen Sie uns dabei unsere Spiele stetig weiter zu verbessern.%0D%0A\n" +
				"%0D%0A\n" +
				"Das gefällt mir gut an diesem Spiel:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Das gefällt mir weniger gut an diesem Spiel:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Das möchte ich Ihnen noch mitteilen(Anregungen / Ideen / Sonstiges):%0D%0A\n" +
				"%0D%0A\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\n" +
				"-%0D%0A\n" +
				"%0D%0A\n" +
				"Die unten stehenden Informationen sind für unsere Programmierer gedacht und enthalten keine personenbezogenen Daten.%0D%0A\n" +
				"Nachdem Sie Ihr Feedback formuliert haben, drücken Sie bitte den Senden-Button in Ihrem E-Mail Programm, damit wir Ihr Feedback erhalten können.%0D%0A\n";
		}
		else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Spanish.ToString()))
		{
			// Every template keeps the same layout: a thank-you line, three headings each followed
			// by three dash lines, and two closing sentences. Whatever language the player wrote
			// in, the returned text has the same shape.
			result =
				"Gracias por tu ayuda. Esta información nos sirve para seguir mejorando nuestros juegos.%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Lo que me gusta del juego:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Lo que no me gusta mucho del juego:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Lo que me gustaría compartir con vosotros (sugerencias, ideas, otros):%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"La información que aparece a continuación es para nuestros programadores y no contiene ningún dato personal.%0D%0A\r\n" +
				"En cuanto hayas redactado tus comentarios, pulsa el botón de enviar en tu cliente de correo electrónico para que podamos recibirlos.%0D%0A\r\n";
		}
		else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Portuguese.ToString()))
		{
			result =
				"Obrigado por nos ajudar. Com essas informações, poderemos melhorar ainda mais os nossos jogos.%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"O que eu gostei no jogo:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"O que eu não gostei no jogo:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Outros comentários(sugestões, ideias, reclamações):%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"As informações a seguir são para os nossos programadores e não contêm dados pessoais.%0D%0A\r\n" +
				"Após preencher o formulário, aperte o botão Enviar para que possamos receber seus comentários.%0D%0A\r\n";
		}
		else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Turkish.ToString()))
		{
			result =
				"Bizi desteklediğiniz için teşekkür ederiz. Sağladığınız bilgilerle oyunlarımızı sürekli geliştirebileceğiz.%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Oyunda şunları sevdim:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Oyunda şunları sevmedim:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Sizinle şunları paylaşmak istiyorum(Öneriler / Fikirler / Diğerleri):%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Aşağıdaki bilgiler programcılarımız için olup, size ait herhangi bir kişisel bilgi içermemektedir.%0D%0A\r\n" +
				"Geri bildirimlerinizi yazdıktan sonra bizim bu geri bildirimleri alabilmemiz için lütfen e-posta sağlayıcınızdaki gönder düğmesine basın.";
		}
		else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Polish.ToString()))
		{
			result =
				"Dziękujemy za wsparcie. Dzięki twoim wskazówkom możemy nieustannie udoskonalać nasze gry.%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"W grze podoba mi się:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"W grze nie podoba mi się:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Chciałbym poruszyć następujący temat(sugestie / pomysły / pozostałe kwestie):%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Poniższe informacje są przeznaczone dla naszych programistów i nie zawierają żadnych danych osobowych.%0D%0A\r\n" +
				"Po napisaniu opinii należy kliknąć przycisk wysyłki w kliencie pocztowym.";
		}
		else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Dutch.ToString()))
		{
			result =
				"Dank je voor je steun! Met jouw informatie help je ons om constant onze games te verbeteren.%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Wat ik leuk vind aan de game:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Wat ik niet leuk vind aan de game:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Wat ik met jullie wil delen(suggesties / ideeën / overige)%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"De informatie hieronder is voor onze programmeurs en bevat geen persoonlijke gegevens.%0D%0A\r\n" +
				"Druk op de verzendknop van je e - mailprogramma als je klaar bent met je feedback, zodat we deze kunnen ontvangen.%0D%0A\r\n";
		}
		else if (Application.systemLanguage.ToString().Equals(PossibleLanguages.Romanian.ToString()))
		{
			result =
				"Mulțumim pentru suport! Cu ajutorul vostru îmbunatățim calitatea jocurilor noaste.%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Ce îmi place la joc:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Ce nu îmi place atât de mult la joc:%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Ce aș vrea să sugerez: (Sugestii/Idei/Altele):  %0D%0A\r\n" +
				"%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"-%0D%0A\r\n" +
				"%0D%0A\r\n" +
				"Informațiile de mai jos sunt pentru programatorii noștri și nu conțin date personale.%0D%0A\r\n" +
				"Dupa ce v-ați spus părerea, vă rugăm apăsați pe butonul de Trimite din email-ul dumneavoastră pentru a primi datele.%0D%0A\r\n";
		}

		// Appends the developer-information block to whichever template was chosen, reading every
		// value at call time. Application.version is the build version, AATKitBinding.GetVersion()
		// fills the AATKit line, SystemInfo supplies the device name and operating system, and
		// Screen gives the current pixel size. A 1080 by 1920 screen prints "ScreenDimension: 1080
		// x 1920". Both language lines print Application.systemLanguage, the value that chose the
		// template, so a German device shows German twice. String concatenation converts the enum
		// and integers without explicit ToString calls.
		return (
			result +
			"\r\n" +
			"   -- - \"Developer Information\"(please don't change)---%0D%0A\r\n" +
			"   Game Title: MineSweeper Universe %0D%0A\r\n" +
			"   Game Version: " + Application.version + " %0D%0A\r\n" +
			"   Game Type: Lite%0D%0A\r\n" +
			"   AATKit:" + AATKitBinding.GetVersion() + "%0D%0A\r\n" +
			"   DeviceName: " + SystemInfo.deviceName + " %0D%0A\r\n" + //PhoneModel
			"   OS Version: " + SystemInfo.operatingSystem + " %0D%0A\r\n" + //Operating System with version number
			"   Device Language: " + Application.systemLanguage + " %0D%0A\r\n" + //device language e.g. Deutsch/English
			"   Game Language: " + Application.systemLanguage + " %0D%0A\r\n" +
			"   ScreenDimension: " + Screen.width + " x " + Screen.height + " %0D%0A\r\n" +
			"   -- - \"Developer Information\"(please don't change)---"
		);
	}
}
