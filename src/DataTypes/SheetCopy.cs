/*
 * Holds a fixed table of interface text as an array of Copy rows. Each row is built from an id, a
 * boolean flag and thirteen text columns, in the order that labels spells out. The array is filled
 * when a SheetCopy is constructed, and every access path reads that same array. The int indexer
 * and the named properties use hard-coded positions, the string indexer scans ids in order, the
 * nested enumerator steps an index, and ToArray hands out the array itself. Because the named
 * properties depend only on position, their indexes must stay in step with the row order whenever
 * a row is added, removed or moved.
 */
using UnityEngine ;
using System.Collections ;
using System;
using System.Xml.Serialization;

namespace DataTypes
{
    /// <summary>
    /// Implements only the non-generic IEnumerable, so foreach over a SheetCopy yields object
    /// values. Writing foreach (Copy c in sheet) makes the compiler insert a cast to Copy on each
    /// step. Nothing here is static, so every instance carries its own rows and its own labels
    /// array.
    /// </summary>
    public class SheetCopy : IEnumerable
    {
        /// <summary>
        /// Fixed timestamp built with the six-argument DateTime constructor, so its Kind is
        /// Unspecified and it carries no time zone. Nothing in this class reads or updates it, and
        /// as a public field any holder of the instance can overwrite it.
        /// </summary>
        public DateTime updated = new DateTime(2017, 3, 29, 1, 19, 50);
        /// <summary>
        /// Describes the Copy constructor arguments used below, in order. Index 0 is the id, index
        /// 1 the flag, and indexes 2 to 14 the thirteen text columns. For example, labels[5] names
        /// the zh_CN column, which is the sixth argument of every row. No code ties this array to
        /// the rows, so editing one does not change the other, and being public and mutable it can
        /// be changed by any caller.
        /// </summary>
        public string[] labels = {"string id","bool overrideToAllcaps","string en","string de","string es","string zh_CN","string zh_TW","string ja","string ko","string fr","string it","string pt_PT","string ru","string ar","string car"};

        
        /// <summary>
        /// Filled by an instance field initializer, so every new SheetCopy allocates all 190 Copy
        /// objects again, at positions 0 to 189. Position matters: each named property returns a
        /// fixed index, so inserting a row shifts every later property by one. Each row passes the
        /// id, then the flag, then the text columns in labels order. Several rows hold string.Empty
        /// in every text column. The final row's id starts with two slashes and ends in a newline.
        /// Markers such as ^ and # are stored exactly as written, and nothing in this class
        /// replaces them.
        /// </summary>
        Copy[] _rows = new Copy[] {
 			new Copy("home_loading_1", false, "Loading","Lädt","Cargando","载入中","載入中","読み込み中","로딩 중","Chargement","Caricamento","Carregando","Загрузка","جاري التحميل", "Vroooom"),
new Copy("home_free_car", false, "Free car:","Kostenloses Auto:","Coche libre en:","免费车：","免費車：","無料の車獲得まで：","무료 자동차 얻기: ","Voiture gratuite dans:","Auto gratis fra:","Carro gratuito em:","Бесплатная машина в:","سيارة مجانية في:", "Vroom!!!!"),
new Copy("home_available", true, "Available","Verfügbar","Disponible","可提供","可提供","利用可能","사용 가능","Disponible","Disponibile","Disponível","Доступно","متوفر", "Vroooom"),
new Copy("setting_music", false, "Music","Musik","Música","音乐","音樂","音楽","음악","Musique","Musica","Música","Музыка","الموسيقى", "beeeeeep"),
new Copy("setting_on", false, "On","An","Encendido","开启","開啟","オン","켜기","Allumé","On","Ligado","Вкл","تشغيل", "Screech"),
new Copy("setting_off", false, "Off","Aus","Apagado","关闭","關閉","オフ","끄기","Eteint","Off","Desligado","Выкл","إيقاف", "Vroooom"),
new Copy("setting_ok", false, "OK","OK","OK","好的","好的","了解","확인","OK","OK","Ok","ОК","موافق", "GROWRROOOM!!"),
new Copy("setting_soundFX", false, "Sound Effects","Soundeffekte","Efectos de sonido","声音特效","聲音特效","サウンド効果","음성 효과","Effets de son","Effetti Sonori","Efeitos sonoros","Звуковые эффекты","المؤثرات الصوتية", "beepbeep"),
new Copy("setting_notif", false, "Notifications","Benachrichtigungen","Notificaciones","通知","通知","通知","알림","Notifications","Notifiche","Notificações","Уведомления","الإخطارات", "Vroooooom"),
new Copy("setting_flip", false, "Flip Controls","Steuerung Spiegeln","Controles de giro","翻转控制","翻轉控制","フリップ操作","플립 컨트롤","Contrôles à bascule","Inverti Controlli","Controles de Aleta","Поменять управление","قلب ضوابط التحكم", "BRAAAAAAAAAAAP"),
new Copy("setting_restore", false, "Restore Purchases","Käufe Wiederherstellen","Restaurar las compras","恢复购买","恢復購買","購入をリストア","구매 복원","Restauration des achats","Ripristina Acquisti","Restaurar Compras","Восстановить покупки","استعادة المشتريات", "Restore Purchases"),
new Copy("home_more", false, "More CALVAVEX Games","Mehr CALVAVEX Spiele","Más juegos CALVAVEX","更对SMG游戏","更對競彩遊戲","SMGのゲーム一覧","CALVAVEX 게임 더 보기","Plus de jeux CALVAVEX","Altri Giochi CALVAVEX","Mais Jogos CALVAVEX","Больше игр от CALVAVEX","المزيد من ألعاب CALVAVEX", "Vroo0000oom"),
new Copy("info_credits", false, "Credits","Credits","Créditos","积分","積分","クレジット","크레딧","Dcrédits","Crediti","Créditos","Об авторах","الاعتمادات", "Bi Biip!"),
new Copy("info_follow", false, "Follow Us","Folgen Sie uns","Síganos","关注我们","關注我們","フォロー","우리를 팔로우하세요","Nous suivre","Seguici","Siga-nos","Читайте нас","تابعنا", "Scrreeeeeech"),
new Copy("track_select", false, "Select a track","Wählen Sie eine Spur","Seleccione una pista","选择曲目","選擇曲目","トラックの選択","경기장을 선택하십시오","Sélectionner une piste","Seleziona un tracciato","Selecione uma faixa","Выберите трек","اختر أغنية", "GROWRROOOM!!"),
new Copy("mission_reward", true, "Reward","Belohnung","Recompensa","奖励","獎勵","報酬","보상","Récompenser","Ricompensa","Recompensa","Награда","المكافأة", "Svaaast"),
new Copy("mission_skip", true, "Skip Mission","Mission überspringen","Saltar misión","略过任务","略過任務","任務をスキップ","미션 건너뛰기","Passer la mission","Salta Missione","Pular Missão","Пропустить миссию","تخطي المهمة", "Phhst"),
new Copy("mission_double", false, "Watch a video to double coins","Schauen Sie sich ein Video mit doppelten Münzen","Vea un video para doblar monedas","观看视频得到双倍硬币","觀看視頻得到雙倍硬幣","動画閲覧で二倍のコインを獲得","코인을 두배로 늘리기 위해 동영상을 감상하세요","Regarder une vidéo pour doubler les pièces","Guarda un video per raddoppiare le monete","Assista um vídeo para dobrar moedas","Смотреть видео, чтобы удвоить кол-во монет","مشاهدة فيديو لمضاعفة القطع النقدية", "Vrooom!!!"),
new Copy("end_collected", false, "Collected","Gesammelt","Recogido","集","集","集めました","모은","recueilli","Raccolto","recolhidos","собранный","جمع", "Vroooom"),
new Copy("end_total_dist", false, "Total Distance","Insgesamter Abstand","Distancia total","总距离","總距離","合計距離","총 거리","Distance totale","Distanza Totale","Distância Total","Общая протяженность","المسافة الكلية", "Wapapapapapow"),
new Copy("end_average", false, "Average","Durchschnitt","Promedio","平均","平均","平均","평균","Moyenne","Media","Média","Средний показатель","المتوسط", "Scrrrreechhhh"),
new Copy("end_crashes", false, "Crashes","Abstürze","Choques","崩溃","崩潰","クラッシュ","충돌","Accidents","Scontri","Batidas","Кол-во аварий","التحطمات", "Vrooom"),
new Copy("game_newrecord", true, "New record","Neuer Rekord","Nuevo récord","新纪录","新紀錄","新記録","새로운 기록","Nouveau record","Nuovo record","Novo recorde","Новый рекорд","رقم قياسي جديد", "Vrrrroooom"),
new Copy("car_earn2x", false, "Every coin picked up is worth 2X for ALL CARS.","Jede Münze nahm lohnt 2X für alle Autos.","Cada moneda recogió vale 2X para todos los coches.","每一枚硬币捡起值得2X的所有车。","每一枚硬幣撿起值得2X的所有車。","拾ったすべてのコインはすべての車のための2X価値があります。","모든 동전은 모든 차량을위한 가치 2 배를 집어 들었다.","Chaque pièce ramassé vaut 2X pour toutes les voitures.","Ogni moneta raccolse vale la pena di 2X per tutte le vetture.","Cada moeda pegou a pena 2X para todos os carros.","Каждая монета взял стоит 2X для всех автомобилей.","اختار كل عملة تصل الجدير 2X لALL CARS.", "Every coin picked up is worth 2X for ALL CARS."),
new Copy("update_youreceive", false, "You received bonus coins.","Sie erhalten Bonus Münzen.","Usted recibió las monedas de bonificación.","您已经接收到奖金硬币","您已經接收到獎金硬幣","ボーナスコイン獲得","보너스 코인을 적립받았습니다","Vous recevez des pièces bonus.","Hai ricevuto monete bonus.","Você recebeu moedas de bônus","Вы получили бонусные монеты","لقد حصلت على قطع نقدية كمكافأة", "braaaaaaaaapstustustustuuuuu!"),
new Copy("update_update_to_receive", false, "Receive bonus coins just for updating!","Erhalten Bonus Münzen nur für die Aktualisierung!","Reciba las monedas de bonificación sólo por actualizar","更新获取奖励硬币！","更新獲取獎勵硬幣！","アップデートでボーナスコインを手に入れよう！","업데이트 한번으로 보너스 코인을 얻으세요!","Recevez des pièces bonus en faisant la mise à jour !","Ricevi monete bonus solo per aggiornare!","Receba moedas de bônus só por atualizar!","Получите бонусные монеты всего лишь за обновление!","الحصول على قطع نقدية كمكافأة عبر التحديث فقط!", "Scrreeeeeech"),
new Copy("update_newversion", false, "A new version is available!","Eine neue Version ist verfügbar!","Una nueva versión está disponible","新版本可用！","新版本可用！","最新版が利用可能です！","새로운 버전을 사용하실 수 있습니다!","Une nouvelle version est disponible !","Nuova versione disponibile!","Uma nova versão está disponível!","Доступна новая версия!","هناك إصدار جديد متوفر!", "Spuspuspu"),
new Copy("update_notes", false, "Update notes for version","Aktualisierung Hinweise zur Version","Actualización de notas de la versión","新版本更新注记","新版本更新注記","アップデート情報","버전을 위해 노트를 업데이트하십시오","Mettre à jour les notes pour une version","Nota di aggiornamento per la versione","Observações da atualização para versão","Обновите до версии","ملاحظات حول تحديث الإصدار", "Screeech"),
new Copy("update_version", false, "Version","Version","Versión","版本","版本","バージョン","버전","Version","Versione","Versão","Версия","الإصدار", "Piiiiiii"),
new Copy("update_nothanks", false, "No thanks","Nein, Danke","No gracias","不，谢谢","不，謝謝","結構です","아니요, 괜찮습니다","Non merci","No grazie","Não, obrigado","Нет, спасибо","لا شكرا", "braaaaa!!!"),
new Copy("training_title", false, "Training stage","Ausbildung Stufe","Etapa de entrenamiento","培训阶段","培訓階段","トレーニングステージ","훈련 스테이지","Stage de formation","Livello di allenamento","Estágio de treinamento","Этап обучения","مرحلة التدريب", "Phhst"),
new Copy("training_complete", false, "Training complete","Training abgeschlossen","Formación completa","完成培训","完成培訓","トレーニング完了","훈련을 완료하셨습니다","Formation complétée","Allenamento completato","Treinamento completo","Обучение завершено","تم إكمال التدريب", "Screeech!!!!"),
new Copy("training_drag", false, "Drag","Ziehen oder Streichen","Arrastre o deslice","拖动或滑动","拖動或滑動","ドラッグ又はスワイプ","드래그하거나 손가락으로 쓸어주십시오","Trainer ou glisser","Trascina o scorri","Arraste ou deslize","Перетащите или поменяйте местами","اسحب أو اضرب", "Vroooom"),
new Copy("training_instructions", false, "Stay on the road for # seconds","Auf dieser Straße bleiben (für # Sekunden","Manténgase en la carretera durante # segundos","保持在道路上#秒","保持在道路上#秒","#秒間走り続けよう","#초 간 도로를 벗어나시면 안됩니다","Rester sur la route pendant # secondes","Rimani sulla strada per # seconds","Permaneça na pista por # segundos","Оставайтесь на дороге # секунд","ابقى على الطريق لمدة # ثانية", "Stay on the road for # seconds"),
new Copy("mission_distance", false, "Reach a distance of ^.","Erreichen Sie eine Distanz von ^.","Llegar a una distancia de ^.","到达^的距离","到達^的距離","^に到達。","^의 거리를 도달해야 합니다","Atteindre une distance de ^","Raggiungi una distanza di ^.","Alcance uma distância de ^.","Пройдите дистанцию в ^","الوصول إلى مسافة ^", "Breeeeehhhh Pooshhhhh"),
new Copy("mission_num", true, "Mission","Mission","Misión","任务","任務","任務","미션","Mission","Missione","Missão","Миссия","المهمة", "Vroooom Vrooom"),
new Copy("mission_complete", false, "Missions Completed","Abgeschlossen","Misiones completadas","任务已完成","任務已完成","任務完了","미션을 완료하셨습니다","Misisions complétée","Missioni Completate","Missões completadas","Миссия завершена","تم إكمال المهمة", "Vroooom Vroooom"),
new Copy("mission_skipped", false, "Missions Skipped","Übersprungen","misiones omiten","跳过任务","跳過任務","ミッションをスキップ","임무를 건너 뜁니다","Missions sautées","missioni saltati","missões ignorada","Миссии пропускаются","تخطي البعثات", "Screeeechhhhh!"),
new Copy("car_unlockat", false, "Unlock at Mission","Entriegeln bei Mission","Desbloquear en la misión","任务解锁","任務解鎖","任務でアンロック","번째 미션에서 잠금해제하실 수 있습니다","Débloquer la mission","Sblocca alla Missione","Desbloqueie na Missão","Разблокировать миссию","الفتح خلال المهمة", "Vroooom"),
new Copy("mission_coins", false, "Collect ^ coins in a single run.","Sammeln Sie ^ Münzen in einem einzigen Durchlauf","Recoger ^ monedas en una sola carrera","在单圈中收集^硬币","在單圈中收集^硬幣","一回のレースで^コインを獲得。","한번의 경주로 ^개의 코인을 모으세요","Collecter ^ pièces en une course simple.","Colleziona ^ monete in una singola corsa.","Colete ^ moedas em uma única corrida.","Соберите ^ монет за один заезд","جمع ^ قطعة نقدية في جرية واحدة", "Vroom ^ beep beep."),
new Copy("mission_drift_seconds", false, "Accumulate ^ seconds of drifting in a single run.","Erreichen sie ^ sekunden driften in einem einzigen lauf","Acumule ^ segundos de deriva en una sola carrera","在单圈中累积^秒漂流","在單圈中累積^秒漂流","一回のレースで合計^秒間ドリフト。","경주에서 드리프트 ^초를 모으세요","Accumuler ^ secondes de glissade pendant une simple course.","Accumula ^ secondi di drifting in una singola corsa.","Acumule ^ segundos de drifting em uma única corrida.","Доведите общее время дрифта до ^ секунд за один заезд","جمع ^ ثانية من الانجراف في جرية واحدة", "Vroom ^ Vrrrrrrooooommmmm!!!!!"),
new Copy("mission_coin_streak", false, "Get a coin streak of +^.","Holen sie sich eine münzfolge von +^","Obtener una racha de + ^ monedas","连胜获取+^硬币","連勝獲取+ ^硬幣","=+^の連続コインを獲得。","^의 동전을 연속으로 얻으세요","Obtenir une série de pièce de +^.","Ottieni una scia di monete di +^","Adquira uma série de +^ moedas.","Получите +^ монет подряд","الحصول على سلسلة قطع نقدية قدرها +^", "Vrooom +^."),
new Copy("mission_distance_combined", false, "Reach a combined distance of ^. (# / ^)","Erreichen einer kombinierten Abstand von ^. (# / ^)","Llegar a una distancia combinada de ^. (# / ^)","达到组合距离 ^. (# / ^)","達到組合距離^。 （#/ ^）","合計距離^を達成。（#/^）","^의 결합된 거리를 도달하세요.","Atteindre une distance combinée de ^. (#/^)","Raggiungi una distanza combinata di ^. (# / ^)","Alcance uma distância combinada de ^.(#/^)","Доведите общую дистанцию до ^. (# / ^)","الوصول إلى مسافة مجتمعة قدرها ^. (# / ^)", "Vrooooooooooooooom!!!! ^. (# / ^)"),
new Copy("mission_coins_total", false, "Collect a total of ^ coins. (# / ^)","Sammeln insgesamt ^ Münzen. (# / ^)","Suma un total de ^ monedas. (# / ^)","共收集^硬币 (# / ^)","共收集^硬幣（#/ ^）","合計^コインを獲得。（#/^）","총 ^ 코인을 모으세오","Collectionner un total de ^ pièces. (#/^)","Raccogli un totale di ^ monete. (# / ^)","Colete um total de ^ moedas. (#/^)","Соберите всего ^ монет. (# / ^)","تجميع ما مجموعه ^ من القطع النقدية. (# / ^)", "Vrooom ^ screech!! (# / ^)"),
new Copy("mission_drift_combined", false, "^ total combined seconds of drifting. (# / ^)","^ totale kombinierte Sekunden von Driften. (# / ^)","^ Segundos totales combinados de deriva. (# / ^)","^总合计漂流秒数 (# / ^)","^總合計漂流秒數（#/ ^）","合計のドリフト時間^秒。（#/^）","드리프트의 결합된 시간은 총 ^초","^ secondes combinées au total de glissade. (#/^)","^ secondi totali combinati di drifting. (# / ^)","^ segundos de drifting combinados totais. (#/^)","^ общее время дрифта (# / ^)","ما مجموعة ^ ثانية من الانجراف. (# / ^)", "^ varoom whirrrrr Vrooom Screeech. (# / ^)"),
new Copy("mission_doublecoins", false, "Double Coins","Doppelte Münzen","Monedas dobles","双币","雙幣","コイン二倍","코인 두배로 늘리기","Doubler les pièces","Doppie Monete","Dobro de Moedas","Удвоение монет","مضاعفة القطع النقدية", "Put put put"),
new Copy("mission_missionbonus", false, "Mission Bonus","Bonus Mission","Misión de bono","任务奖励","任務獎勵","任務ボーナス","미션 보너스","Bonus de mission","Bonus Missione","Bônus de Missão","Бонус за миссию","مكافأة المهمة", "Vroooom Vroooom"),
new Copy("mission_pickups", false, "Pickups","Abholungen","Recogidas","拾取","拾取","注目","픽업","Ramasse","Riprese","Pickups","Выполнение целей","الالتقاطات", "Vroooom"),
new Copy("end_distance", false, "Distance","Abstand","Distancia","距离","距離","距離","거리","Distance","Distanza","Distância","Дистанция","المسافة", "stustustubwaggggummm"),
new Copy("end_best", false, "Best","Am besten","Mejor","最佳","最佳","ベスト","최고","Meilleur","Migliore","Melhor","Лучшее","الأفضل", "Vroooom"),
new Copy("end_coins", false, "Coins","Münzen","Monedas","硬币","硬幣","コイン","코인","Pièces","Monete","Moedas","Монеты","القطع النقدية", "Spuspusussssshhhh"),
new Copy("end_totalcoins", false, "Total Coins","Insgesamt Münzen","Monedas totales","总硬币","總硬幣","合計コイン","총 코인","Pièces totales","Monete Totali","Moedas Totais","Монет всего","مجموع القطع النقدية", "Vroooommmmmm"),
new Copy("end_totalcrashes", false, "Total Crashes","Insgesamt abstürzt","Accidentes totales","总崩溃","總崩潰","合計クラッシュ","총 충돌","Accidents totaux","Scontri Totali","Batidas Totais","Аварий всего","إجمالي التحطمات", "Grrrrrrooom!"),
new Copy("end_distancebonus", false, "Distance Bonus","Entfernung Bonus","Bono de distancia","距离奖金","距離獎金","距離ボーナス","거리 보너스","Bonus de distance","Bonus Distanza","Bônus de Distância","Бонус за дистанцию","مكافأة المسافة", "Vrooooooooooooom"),
new Copy("mission_completed", false, "Complete","Vollständige","Completar","完成","完成","完了","완료","Compléter","Completo","Completo","Завершено","إكمال", "Dyt Dyt!"),
new Copy("training_success", false, "Success","Erfolg","Éxito","成功","成功","成功","완성","Réussir","Successo","Sucesso","Успешно","تم بنجاح", "Scrreeech"),
new Copy("training_replaytutorial", false, "Replay Tutorial","Replay Tutorial","Repetir tutorial","重播教程","重播教程","チュートリアルをリプレイ","재생 튜토리얼","Réjouer le tutoriel","Replay Tutorial","Assistir Tutorial Novamente","Пройти обучение еще раз","درس حول الإعادة", "Svaaast"),
new Copy("screen_about", false, "About","Über","Acerca de","关于","關於","このアプリについて","소개","A propos","Informazioni","Sobre","О нас","حول", "Vrrrrroooom"),
new Copy("screen_everyplay", false, "EVERYPLAY Settings","EVERYPLAY Einstellungen","Ajustes EVERYPLAY","EVERYPLAY设置","EVERYPLAY設置","Everyplay設定","EVERYPLAY 설정","Paramètres de tous les jeux","Impostazioni EVERYPLAY","Configurações EVERYPLAY","Настройки EVERYPLAY","إعدادات EVERYPLAY", "Vroooooommm"),
new Copy("screen_selectcar", false, "Select Car","Wählen Sie Auto","Seleccione coche","选择汽车","選擇汽車","車の選択","자동차를 선택하십시오","Sélectionner une voiture","Seleziona Auto","Selecionar Carro","Выберите машину","اختر سيارة", "Toot Toot!"),
new Copy("screen_rewards", false, "Daily Rewards","Täglich Belohnungen","Recompensas diarias","每日奖励","每日獎勵","今日のリワード","일일 보상","Récompenses quotidiennes","Ricompense Giornaliere","Recompensas Diárias","Ежедневные награды","المكافآت اليومية", "Vrrrrrrooommmmmm"),
new Copy("screen_fullscreenad", false, "Full Screen Ad","Full Screen Ad","Anuncio de pantalla completa","全屏广告","全屏廣告","全画面広告","전체 화면 광고","Publicité sur tout l'écran","Ad a Tutto Schermo","Anúncio Tela Cheia","Реклама на весь экран","إعلان في شاشة كاملة", "Ssssssstchhhh"),
new Copy("screen_achievements", false, "Achievements","Leistungen","Logros","成就","成就","成果","업적","Objectifs","Achievements","Conquistas","Достижения","الإنجازات", "Vroooooom"),
new Copy("screen_leaderboards", false, "Leaderboards","Ranglisten","Tablas de clasificación","排行榜","排行榜","スコアボード","순위표","Classements","Classifiche","Placar","Доска почета","لائحة المتصدرين", "Rooaaarrr"),
new Copy("screen_selectevent", false, "Select Event","Veranstaltung auswählen","Seleccionar evento","选择事件","選擇事件","イベントの選択","이벤트를 선택하십시오","Sélectionner un évènement","Seleziona Evento","Selecionar Evento","Выберите событие","اختر حدثا", "vevevevevevvvvv"),
new Copy("screen_missions", false, "Missions","Missionen","Misiones","任务","任務","任務","미션","Missions","Missioni","Missões","Миссии","المهمات", "Vrooooooom"),
new Copy("screen_othergames", false, "Other Games","Andere Spiele","Otros juegos","其他游戏","其他遊戲","その他のゲーム一覧","기타 게임","Autres jeux","Altri Giochi","Outros Jogos","Другие игры","ألعاب أخرى", "Tssshhhhhhhh!"),
new Copy("screen_share", false, "Create Image","Image erstellen","Crear imagen","创建图像","創建圖像","画像を作成","이미지 만들기","Créer une image","Crea Immagine","Criar Imagem","Создать изображение","إنشاء صورة", "Vrooooooom"),
new Copy("screen_settings", false, "Settings","Einstellungen","Ajustes","设置","設置","設定","설정","Paramètres de tous les jeux","Impostazioni","Configurações","Настройки","الإعدادات", "Scrreeeeeech"),
new Copy("crosspromo_text", false, "Play #!","Spielen #!","Jugar #","玩 ＃！","玩＃！","#をプレイしよう！","# 체험해보기!","Jouer #1","Gioca #!","Jogar #!","Игра #!","اللعب #!", "Vroooom"),
new Copy("crosspromo_yes", true, "ok!","Ok!","OK","好！","好！","了解！","확인!","ok !","ok!","ok!","Да!","حسنا!", "Honk!"),
new Copy("crosspromo_no", true, "no!","Nein!","No","没有！","沒有！","いいえ！","아니요!","non !","no!","não!","Нет!","لا!", "Vroooom"),
new Copy("setting_language", false, "Language","Sprache","Idioma","语言","語言","言語","언어","Langue","Lingua","Idioma","Язык","اللغة", "Vroooom"),
new Copy("setting_sensitivity", false, "Steering Sensitivity","Lenkempfindlichkeit","Sensibilidad de maniobra","转向灵敏度","轉向靈敏度","方向操作性","스티어링 감도","Sensibilité de la direction","Sensibilità Sterzo","Sensibilidade da Direção","Чувствительность руля","حساسية توجيه القيادة", "braaaaaaaaaaaaapstustustustuu"),
new Copy("level_gymkhana", true, "gymkhana","GYMKHANA","Gincana","金卡纳","金卡纳","ジムカーナ","경기장","gymkhana","Gimcana","gincana","Джимхана","حفلة رياضية", "SsstchhhhSsss"),
new Copy("level_forest", true, "forest road","WALD STRASSE","Carretera de bosque","森林道路","森林道路","森林道","숲 도로","route forestière","strada forestale","pista de floresta","Лесная дорога","طريق غابة", "Vroooom"),
new Copy("level_city", true, "Luminocity","HELLIGKEITSTADT","Luminosidad","发光度","發光度","光の町","밤 도시","Luminosité","Città delle luci","Luminocidade","Огни большого города","الإضاءة", "Phhst"),
new Copy("level_iceroad", true, "ice road","EIS STRASSE","Carretera de hielo","冰路","冰路","氷の道","빙판길","Route gelée","strada ghiacciata","pista de gelo","ледяная дорога","طريق جليدي", "Vroooom"),
new Copy("levelselect_distancereq", false, "Distance Required: ","Abstand erforderlich:","Distancia necesaria","距离要求：","距離要求：","距離ノルマ：","필요한 거리:","Distance demandée","Distanza Richiesta:","Distância Necessária:","Требуемая дистанция:","المسافة المطلوبة:", "vevevevevevvvvv"),
new Copy("levelselect_taptostart", false, "Tap to start","Tippen Sie auf Start","Pulsar para empezar","点击开始","點擊開始","タップで開始","시작하려면 누르시오","Tappez pour commender","Tocca per iniziare","Toque para iniciar","Нажмите для старта","اضغط للبدء", "Scrreeeeeech"),
new Copy("levelselect_insane", false, "Insane","Verrückt","Locura","癫狂","癲狂","クレイジー","과격한","Fou","Folle","Insano","Безумие","مجنون", "Toot!"),
new Copy("car_customise", true, "customise","Anpassen","Personalizar","自定义","自定義","カスタマイズ","맞춤형","personnaliser","personalizza","personalizar","Тюнинговать","تخصيص", "svaaaaaast svaatsss"),
new Copy("car_locked", true, "locked","Gesperrt","Bloqueado","锁定","鎖定","ロック中","잠겨 있습니다","bloqué","bloccato","bloqueado","Закрыто","مغلق", "vooRRR"),
new Copy("car_freecarexclamation", true, "free car!","Kostenloses Auto!","Coche gratuito","免费车！","免費車！","無料の車！","자동차 잠금 해제","voiture gratuite !","auto gratis!","carro gratuito!","Бесплатная машина!","سيارة مجانية!", "Vroooom"),
new Copy("car_randomcar", true, "random","zufällig","aleatorio","随机","隨機","ランダム","닥치는대로의","au hasard","casuale","aleatória","случайный","عشوائي", "Put put put"),
new Copy("car_notowned", true, "not owned","Nicht im Besitz","No propiedad","未被拥有","未被擁有","非所有","소유하지 않음","ne lui appartient pas","non posseduta","não possuído","Нет в собственности","غير مملوكة", "Vroooom"),
new Copy("update_reward", true, "update reward","Lohnung aktualisieren","Actualizar premio","升级奖励","升級獎勵","更新によるリワード","보상 업데이트","Mettre à jour la réponse","aggiorna ricompensa","atualizar recompensa","Награда за обновление","تحديث المكافأة", "Vrooooooooooooom"),
new Copy("update_gameupdated", true, "your game has been updated!","Ihr Spiel wurde aktualisiert!","Su juego ha sido actualizado","您的游戏已经更新！","您的遊戲已經更新！","あなたのゲームが更新されました！","게임이 업데이트되었습니다!","Votre jeu a été mis à jour !","la tua partita è stata aggiornata!","seu jogo foi atualizado!","Ваша игра обновлена!","تم تحديث لعبتك!", "bwwwobbubwub"),
new Copy("game_removeads", true, "remove ads","Entfernen Sie anzeigen","Eliminar anuncios","移除广告","移除廣告","広告を取り除く","광고 없애기","Supprimer les publicités","rimuovi ads","remover anúncios","Удалить рекламы","إزالة الاعلانات", "Vvvvvv"),
new Copy("game_share", true, "share","Aktie","Compartir","分享","分享","共有する","공유","Partager","condividi","compartilhar","Поделиться","المشاركة", "GROWRROOOM!!"),
new Copy("game_resetdata", true, "reset data","Zurücksetzen von Daten","Reiniciar datos","重置数据","重置數據","データをリセットする","데이터 재설정","réinitialisation des données","resetta dati","redefinir dados","Сбросить данные","إعادة ضبت البيانات", "Vroooom"),
new Copy("game_purchase", true, "purchase","Kauf","Comprar","购买","購買","購入する","구입","achat","acquista","comprar","Купить","شراء", "Vroooom"),
new Copy("game_everyplay", true, "EVERYPLAY","EVERYPLAY","EVERYPLAY","EVERYPLAY","EVERYPLAY","Everyplay","EVERYPLAY","CHAQUE JEU","EVERYPLAY","EVERYPLAY","EVERYPLAY","EVERYPLAY", "Rooaaarrr"),
new Copy("slider_min", false, "Min","Min.","Mínimo","最小","最小","最低","최소","min","min","mín","минимум","الحد الأدنى", "Vrrrrrrrommmmm"),
new Copy("slider_low", false, "Low","Niedrig","Bajo","低","低","低","낮음","bas","basso","baixa","низко","منخفظ", "Tssshhhh!"),
new Copy("slider_normal", false, "Normal","Normal","Normal","默认","默認","通常","기본","normal","normale","normal","нормально","عادي", "Vrooooom"),
new Copy("slider_high", false, "High","Hohe","Alto","高","高","高","높음","haut","alto","alta","высоко","عال", "Vrrrrroooooommm!"),
new Copy("slider_max", false, "Max","Max.","Máximo","最大","最大","最高","최대","max","max","máx","максимум","الحد الأقصى", "VRRROOOOM!!!"),
new Copy("game_login", true, "Login","Login","Iniciar sesión","登录","登錄","ログイン","로그인","Connexion","Accedi","Entrar","войти","تسجيل الدخول", "Vrrommmm"),
new Copy("game_logout", true, "Logout","Abmelden","Cerrar sesión","注销","註銷","ログアウト","로그아웃","Déconnection","Esci","Sair","выйти","تسجيل الخروج", "brrrrraaaaa"),
new Copy("game_title", false, "Thumb Drift","Thumb Drift","Thumb Drift","拇指飘移","拇指飄移","Thumb Drift","엄지 드리프트","Thumb Drift","Thumb Drift","Thumb Drift","Thumb Drift","Thumb Drift", "Thumb Drift"),
new Copy("car_unlock", true, "Unlock Car","Schalte Auto","Desbloquear coche","解锁汽车","解鎖汽車","車のロックを解除","잠금 해제 자동차","Déverrouiller voiture","Sblocca Car","Desbloquear carro","разблокировка автомобиля","إفتح السيارات", "Ksssssshhh"),
new Copy("track_newtrackunlocked", false, "New Track Unlocked","Neue Spur freigeschaltet","Nueva pista desbloqueada","新曲目解锁","新曲目解鎖","ロック解除された新しいトラック","새로운 트랙 잠금 해제를","Nouvelle piste déverrouillée","Nuovo brano sbloccato","Nova pista desbloqueado","Новый трек разблокирован","مسار جديد مقفلة", "Ksssssshhh"),
new Copy("about_batterietext", false, "Get the game soundtrack by:","Holen Sie sich das Spiel-Soundtrack von:","Obtener la banda sonora del juego por:","通过获取游戏配乐：","通過獲取遊戲配樂：","によってゲームのサウンドトラックを取得します。","게임 사운드 트랙으로 가져 오기 :","Obtenez la bande originale du jeu par:","Prendi la colonna sonora del gioco da:","Obter a trilha sonora do jogo por:","Получить игру саундтрек:","الحصول على لعبة الموسيقى التصويرية حسب:", "Vrooom"),
new Copy("car_entercode", false, "Enter Car Code","Fahrzeug-Code Eingeben ","Introducir el código de coches","输入汽车代码","輸入汽車代碼","カーコードを入力します。","자동차 코드를 입력","Entrez le code de voiture","Inserisci codice Car","Digite o Código de carro","Введите код автомобиля","أدخل رمز السيارة", "Beep!"),
new Copy("settings_support", false, "Support","Unterstützung","Apoyo","支持","支持","サポート","서포트","Soutien","Supporto","Apoio, suporte","Поддержка","الدعم", "Vrooom"),
new Copy("notification_title", false, "Thumb Drift Alerts?","Thumb Drift-Warnungen?","Pulgar Alertas Drift?","拇指漂移警报？","拇指漂移警報？","親指ドリフトアラート？","엄지 손가락 드리프트 경고?","Thumb Drift Alertes?","Pollice Drift avvisi?","Thumb Alertas deriva?","Thumb Дрейф Alerts?","الإبهام الانجراف التنبيهات؟", "Ssspupuspuspu"),
new Copy("notification_message", false, "Want an alert for each free car or when coin frenzy track opens?","eine Warnung für jeden freien Auto Wollen oder wenn Münze Raserei Spur öffnet?","¿Quieres una alerta de cada vehículo libre o cuando pista de monedas frenesí se abre?","要对每个无车，或当硬币狂潮条轨道警报？","要對每個無車，或當硬幣狂潮條軌道警報？","各フリーカーのための警告をしたいか、コイン狂乱トラックが開いたとき？","각 무료 자동차하거나 동전 열풍 트랙이 열립니다에 대한 경고를 원하십니까?","Vous voulez une alerte pour chaque voiture libre ou lorsque la piste de la frénésie de la pièce ouvre?","Vuoi un avviso per ogni auto gratuito o quando si apre pista moneta frenesia?","Quer um alerta para cada carro livre ou quando pista moeda frenesi abre?","Хотите оповещение для каждого свободного автомобиля или когда монета безумство трек открывает?","تريد تنبيه لكل سيارة مجانية أو عندما يفتح عملة الهيجان المسار؟", "Tssshhhh"),
new Copy("notification_positive", false, "Yes","Ja","Sí","是","是","はい","예","Oui","sì","sim","да","نعم فعلا", "Beep!"),
new Copy("notification_negative", false, "Not now","Nicht jetzt","Ahora no","不是现在","不是現在","今はやめろ","지금은","Pas maintenant","Non adesso","Agora não","Не сейчас","ليس الان", "Honk!"),
new Copy("rating_title", false, "Like this game?","Gefällt Ihnen dieses Spiel?","Al igual que este juego?","喜欢这个游戏？","喜歡這個遊戲？","このようなゲーム？","이 게임처럼?","Comme ce jeu?","Come questo gioco?","Como este jogo?","Как эта игра?","تحب هذه اللعبة؟", "Vrooom"),
new Copy("rating_message", false, "Want to rate the game on the store?","Möchten Sie das Spiel auf den Laden, um zu bewerten?","Querer calificar el juego en la tienda?","想要率在商店的游戏？","想要率在商店的遊戲？","ストアでゲームを評価したいですか？","가게에 게임 평가하고 싶으십니까?","Vous voulez évaluer le jeu sur le magasin?","Vuoi votare il gioco sul negozio?","Pretende classificar o jogo na loja?","Хотите, чтобы оценить игру на магазин?","تريد أن تقيم اللعبة على المتجر؟", "braaaaaaaaaaaaapstustustustuu"),
new Copy("rating_positive", false, "Yeah","Ja","Sí","是","是","はい","예","Oui","sì","sim","да","نعم فعلا", "vooooRRR!!"),
new Copy("rating_negative", false, "Nah","Nein","No","没有","沒有","ノー","아니","Non","No","Não","Нет","لا", "Phhst"),
new Copy("rating_remind", false, "Later","Später","Luego","后来","後來","後で","후에","Plus tard","Dopo","Mais tarde","Позже","في وقت لاحق", "Vrooom"),
new Copy("settings_loadCloudData", false, "Load Cloud Save","Laden Sie den Cloud-Speicher","Cargar Almacenamiento en la nube","载入云端储存","載入雲端儲存","クラウド保存をロード","클라우드 저장을로드","Charger Nuage Enregistrer","Caricare Nube Salva","Coloque Nuvem Guardar","Загрузка Облако Сохранить","تحميل الغيمة حفظ", "Vrrrrrooooom!"),
new Copy("game_offlineMode", false, "Offline Mode: No Coins","Offline-Modus: Keine Münzen","Modo sin conexión: No hay monedas","离线模式：无金币","離線模式：無金幣","オフラインモード：いいえコイン","오프라인 모드 : 없음 코인","Hors ligne Mode: Aucun Coins","Modalità Offline: No Monete","Modo Desligado: Não Moedas","Автономный режим: Нет Монеты","الوضع حاليا: لا عملات", "Vrooom"),
new Copy("leaderboard_today", true, "Today","Heute","Hoy","今天","今天","今日","오늘","Aujourd'hui","Oggi","Hoje","Cегодня","اليوم", "Put put put"),
new Copy("leaderboard_allTime", true, "All Time","all Time","Todo el tiempo","整天","整天","すべての時間","모든 시간","Tout le temps","Sempre","Tempo todo","Все время","كل الوقت", "Awoooga!"),
new Copy("newcar_CallToAction1", false, "New car waiting for you. Drift now!","Neues Auto für Sie bereit. Drift jetzt!","Nuevo coche esperando. Deriva ahora!","新车等着你。现在漂移！","新車等著你。現在漂移！","新しい車があなたを待って。今ドリフト！","당신을 기다리고 새 차. 지금 드리프트!","Nouvelle voiture vous attend. Drift maintenant!","Nuova auto in attesa per voi. Drift ora!","Novo carro esperando por você. Deriva agora!","Новый автомобиль ждет вас. Дрейф сейчас","السيارة الجديدة في انتظاركم. الانجراف الآن!", "Spuspuspu"),
new Copy("newcar_CallToAction2", false, "Time to take a new car for a ride","Zeit nehmen, um ein neues Auto für eine Fahrt","Es hora de tomar un coche nuevo para un paseo","时间采取新车兜风","時間採取新車兜風","乗車のために新しい車を取る時間","시간은 타고 새 차를 촬영합니다","Le temps de prendre une nouvelle voiture pour un tour","È ora di prendere una nuova auto per un giro","Hora de tomar um carro novo para um passeio","Время, чтобы взять новый автомобиль для езды","حان الوقت لاتخاذ سيارة جديدة لركوب", "Vrooom"),
new Copy("newcar_CallToAction3", false, "You got car!","Sie haben Auto!","Tienes coche!","你有车！","你有車！","あなたは車を持って！","당신은 차를 가지고!","Tu as voiture!","Hai macchina!","Você tem carro!","У вас есть автомобиль!","هل حصلت على سيارة!", "stustustubwaggggummm"),
new Copy("newcar_CallToAction4", false, "Vrooom! New car unlocked","Vrooom! Neues Auto entriegelt","Vrooom! Nuevo coche abierto","Vrooom！新车解锁","Vrooom！新車解鎖","ヴルーム！新しい車のロックを解除します","Vrooom! 새 차의 잠금을 해제","Vrooom! Nouvelle voiture déverrouillée","Vrooom! Nuova automobile sbloccata","Vrooom! Carro novo desbloqueado","Vrooom! Новый автомобиль разблокирован","Vrooom! السيارة الجديدة مقفلة", "Honk!"),
new Copy("newcar_CallToAction5", false, "Time to drift! New car unlocked","Zeit zu driften! Neues Auto entriegelt","Tiempo a la deriva! Nuevo coche abierto","时间漂移！新车解锁","時間漂移！新車解鎖","ドリフトする時間！新しい車のロックを解除します","시간은 표류하기! 새 차의 잠금을 해제","Temps à la dérive! Nouvelle voiture déverrouillée","Tempo alla deriva! Nuova automobile sbloccata","Tempo à deriva! Carro novo desbloqueado","Время плыть по течению! Новый автомобиль разблокирован","الوقت لالانجراف! السيارة الجديدة مقفلة", "Tsssshhhhhhhh"),
new Copy("newcar_CallToAction6", false, "Free Car Day! Unlock now","Free Car-Tag! Jetzt entsperren","Día sin coche! Desbloquear ahora","无车日！现在解锁","無車日！現在解鎖","フリーカーの日！アンロックしました","무료 자동차의 날! 지금의 잠금을 해제","Journée sans voiture! Déverrouillez maintenant","Car Free Day! Sblocca ora","Dia sem Carros! Desbloquear agora","Свободный день автомобилей! Открой сейчас","يوم خالية من السيارات! فتح الآن", "Brrrrrrrr"),
new Copy("newcar_CallToAction7", false, "FREE CAR! Start drifting now!","FREE CAR! Starten Sie treiben jetzt!","COCHE GRATIS! Iniciar la deriva ahora!","无车！现在开始漂流！","無車！現在開始漂流！","無料駐車！今漂流スタート！","무료 CAR! 지금 표류 시작!","CAR GRATUIT! Commencez à la dérive maintenant!","AUTO GRATIS! Inizia alla deriva ora!","Free Car! Comece à deriva agora!","FREE CAR! Начните дрейфует сейчас!","CAR مجانية! بدء الانجراف الآن!", "Vrooom"),
new Copy("newcar_Android_CallToAction1", false, "You got car!","Sie haben Auto!","Tienes coche!","你有车！","你有車！","あなたは車を持って！","당신은 차를 가지고!","Tu as voiture!","Hai macchina!","Você tem carro!","У вас есть автомобиль!","هل حصلت على سيارة!", "Spuspuspu"),
new Copy("newcar_Android_CallToAction2", false, "FREE CAR!","FREE CAR!","COCHE GRATIS!","无车！","無車！","無料駐車！","무료 CAR!","CAR GRATUIT!","AUTO GRATIS!","Free Car!","FREE CAR!","CAR مجانية!", "Vrooom"),
new Copy("newcar_Android_CallToAction3", false, "Vrooom!","Vrooom!","Vrooom!","Vrooom！","Vrooom！","ヴルーム！","Vrooom!","Vrooom!","Vrooom!","Vrooom!","Vrooom!","Vrooom!", "stustustubwaggggummm"),
new Copy("newcar_Android_CallToAction4", false, "Beep Beep!","Piep Piep!","La señal sonora!","哔哔！","嗶嗶！","ピッピッ！","음 음!","Bip Bip!","Beep Beep!","Bip Bip!","Beep Beep!","الصفارة الصفارة!", "Honk!"),
new Copy("newcar_Android_CallToAction5", false, "Time to drift!","Zeit zu driften!","Tiempo a la deriva!","时间漂移！","時間漂移！","ドリフトする時間！","시간은 표류하기!","Temps à la dérive!","Tempo alla deriva!","Tempo à deriva!","Время плыть по течению!","الوقت لالانجراف!", "Brrrrrrrr"),
new Copy("newcar_Android_Subtitle1", false, "New car waiting for you. Drift now!","Neues Auto für Sie bereit. Drift jetzt!","Nuevo coche esperando. Deriva ahora!","新车等着你。现在漂移！","新車等著你。現在漂移！","新しい車があなたを待って。今ドリフト！","당신을 기다리고 새 차. 지금 드리프트!","Nouvelle voiture vous attend. Drift maintenant!","Nuova auto in attesa per voi. Drift ora!","Novo carro esperando por você. Deriva agora!","Новый автомобиль ждет вас. Дрейф сейчас","السيارة الجديدة في انتظاركم. الانجراف الآن!", "Spuspuspu"),
new Copy("newcar_Android_Subtitle2", false, "Time to take a new car for a ride","Zeit nehmen, um ein neues Auto für eine Fahrt","Es hora de tomar un coche nuevo para un paseo","时间采取新车兜风","時間採取新車兜風","乗車のために新しい車を取る時間","시간은 타고 새 차를 촬영합니다","Le temps de prendre une nouvelle voiture pour un tour","È ora di prendere una nuova auto per un giro","Hora de tomar um carro novo para um passeio","Время, чтобы взять новый автомобиль для езды","حان الوقت لاتخاذ سيارة جديدة لركوب", "Vrooom"),
new Copy("newcar_Android_Subtitle3", false, "New car unlocked","Neues Auto entriegelt","Nuevo coche abierto","新车解锁","新車解鎖","新しい車のロックを解除します","새 차의 잠금을 해제","Nouvelle voiture déverrouillée","Nuova automobile sbloccata","Carro novo desbloqueado","Новый автомобиль разблокирован","السيارة الجديدة مقفلة", "stustustubwaggggummm"),
new Copy("newcar_Android_Subtitle4", false, "Free Car Day! Touch to unlock now","Free Car-Tag! Tippen Sie zum Entsperren jetzt","Día sin coche! Toque para desbloquear ahora","无车日！触摸现在解锁","無車日！觸摸現在解鎖","フリーカーの日！今のロックを解除するためのタッチ","무료 자동차의 날! 지금의 잠금을 해제하려면 터치","Journée sans voiture! Touchez pour déverrouiller maintenant","Car Free Day! Toccare per sbloccare ora","Dia sem Carros! Toque para desbloquear agora","Свободный день автомобилей! Нажмите, чтобы разблокировать прямо сейчас","يوم خالية من السيارات! المس لفتح الآن", "Honk!"),
new Copy("newcar_Android_Subtitle5", false, "Start drifting now!","Starten Sie treiben jetzt!","Iniciar la deriva ahora!","现在开始漂流！","現在開始漂流！","今漂流スタート！","지금 표류 시작!","Commencez à la dérive maintenant!","Inizia alla deriva ora!","Comece à deriva agora!","Начните дрейфует сейчас!","بدء الانجراف الآن!", "Tsssshhhhhhhh"),
new Copy("newcar_Android_Subtitle6", false, "Stop reading this & start drifting!","Stoppen Sie diese und anfangen zu lesen treiben!","Dejar de leer este y comenzar la deriva!","停止读这和开始漂流！","停止閱讀本＆開始漂流！","これを読んで停止＆漂流を開始！","이 글을 읽는 중지 및 표류 시작!","Arrêtez de lire ce et commencer à la dérive!","Smettere di leggere questo e iniziare alla deriva!","Pare de ler este e começar a deriva!","Прекратите читать это и начинают дрейфовать!","التوقف عن القراءة هذا وتبدأ الانجراف!", "Brrrrrrrr"),
new Copy("message_PurchaseStartFailTitle", false, "Unable to begin purchase","Unfähig Kauf zu beginnen","No se ha podido iniciar la compra","无法开始购买","無法開始購買","購入を開始することができません。","구매를 시작 할 수 없습니다","Impossible de commencer à acheter","Impossibile per iniziare l'acquisto","Incapaz de começar a compra","Невозможно начать покупку","غير قادر على بدء شراء", "Tsssshhhhhhhh"),
new Copy("message_PurchaseStartFailSubtitle", false, "Check if you're online and connected to the store","Überprüfen Sie, ob Sie in den Laden online und verbunden sind","Compruebe si estás en línea y conectado a la tienda","检查您是否在线，并连接到存储","檢查您是否在線，並連接到存儲","あなたが店にオンラインと接続しているかどうかをチェック","당신이 가게에 온라인으로 연결되어 있는지 확인","Vérifiez si vous êtes en ligne et connecté à la boutique","Controllare se si è online e collegato al centro commerciale","Verifique se você está on-line e conectado à loja","Убедитесь, что вы находитесь в сети и подключены к магазину","تحقق مما إذا كنت على الانترنت ومتصلا مخزن", "Tsssshhhhhhhh"),
new Copy("message_PurchaseCompleteFailTitle", false, "Unable to complete purchase","Kann nicht den Kauf abzuschließen","No se puede completar la compra","无法完成购买","無法完成購買","購入を完了することができません。","구매를 완료 할 수 없습니다","Impossible de terminer l'achat","Impossibile completare l'acquisto","Não é possível concluir a compra","Не удалось завершить покупку","غير قادر على إتمام عملية الشراء", "Tsssshhhhhhhh"),
new Copy("message_PurchaseCompleteFailSubtitle", false, "Check if you're online and connected to the store","Überprüfen Sie, ob Sie in den Laden online und verbunden sind","Compruebe si estás en línea y conectado a la tienda","检查您是否在线，并连接到存储","檢查您是否在線，並連接到存儲","あなたが店にオンラインと接続しているかどうかをチェック","당신이 가게에 온라인으로 연결되어 있는지 확인","Vérifiez si vous êtes en ligne et connecté à la boutique","Controllare se si è online e collegato al centro commerciale","Verifique se você está on-line e conectado à loja","Убедитесь, что вы находитесь в сети и подключены к магазину","تحقق مما إذا كنت على الانترنت ومتصلا مخزن", "Tsssshhhhhhhh"),
new Copy("message_FinishRestoreTitle", false, "Thank you","Danke","Gracias","谢谢","謝謝","ありがとうございました","고맙습니다","Merci","Grazie","Obrigado","спасибо","شكرا", "Tsssshhhhhhhh"),
new Copy("message_FinishRestoreSubtitle", false, "Your purchases have been restored","Ihre Käufe wurden restauriert","Sus compras se han restaurado","您购买的已恢复","您購買的已恢復","あなたの購入は復元されています","당신의 구매가 복원 된","Vos achats ont été restaurés","I tuoi acquisti sono stati restaurati","Suas compras foram restaurados","Ваши покупки были восстановлены","وقد تم ترميمه مشترياتك", "Tsssshhhhhhhh"),
new Copy("message_PurchaseApprovedTitle", false, "Purchase was approved","Kauf wurde genehmigt","Compra fue aprobado","购买被批准","購買被批准","購入が承認されました","구매 승인","Achat a été approuvé","Acquisto è stato approvato","foi aprovada a compra","Покупка была одобрена","تمت الموافقة على شراء", "Tsssshhhhhhhh"),
new Copy("message_PurchaseApprovedSubtitle", false, "Content ready to use","Inhalt sofort einsatzbereit","Contenido listo para usar","内容准备使用","內容準備使用","コンテンツを使用する準備ができて","사용할 준비 내용","Contenu prêt à l'emploi","Contenuti pronto per l'uso","Conteúdo pronto para usar","Содержание готовы к использованию","محتوى جاهزة للاستخدام", "Tsssshhhhhhhh"),
new Copy("setting_lowPerformance", false, "Low Performance Mode","niedrigen Leistungsmodus","Modo de bajo rendimiento","低性能模式","低性能模式","低パフォーマンスモード","저 성능 모드","mode de performance faible","Modalità bassa prestazione","modo de baixo desempenho","Режим низкой производительности","وضع الأداء المنخفض", "Tsssshhhhhhhh"),
new Copy("setting_quality", false, "Quality","Qualität","Calidad","质量","質量","品質","품질","Qualité","Qualità","Qualidade","Качественный","جودة", "Tsssshhhhhhhh"),
new Copy("setting_quality_low", false, "Low","Niedrig","Bajo","低","低","ロー","낮은","Faible","Basso","Baixo","Низкий","منخفض", "Tsssshhhhhhhh"),
new Copy("setting_quality_medium", false, "Medium","Mittel","Medio","中","中","中","매질","Moyen","medio","Médio","средний","متوسط", "Tsssshhhhhhhh"),
new Copy("setting_quality_high", false, "High","Hoch","Alto","高","高","高い","높은","Haute","alto","Alto","Высокая","عال", "Tsssshhhhhhhh"),
new Copy("message_CarCodeFail", false, "Invalid code","Ungültiger Code","Código inválido","无效的代码","無效的代碼","無効なコード","유효하지 않은 코드","Code invalide","Codice non VALIDO","Código inválido","Неверный код","الرمز غير صحيح", "Tsssshhhhhhhh"),
new Copy("message_HamburginiDesc", false, "Only for the true drift coin-noisseurs!","Das teuerste Auto im Spiel, nur für Profispieler!","El coche más caro del juego, sólo para los jugadores profesionales!","最贵的车在比赛中，只为专业玩家！","最貴的車在比賽中，只為專業玩家！","専門家だけの選手のためのゲームの中で最も高価な車、！","단지 전문가 플레이어 게임에서 가장 비싼 차!","La voiture la plus chère du jeu, seulement pour les joueurs professionnels!","L'auto più costosa nel gioco, solo per i professionisti i giocatori!","O carro mais caro no jogo, apenas para profissionais de jogadores!","Самый дорогой автомобиль в игре, только для профессионалов игроков!","أغلى سيارة في اللعبة، فقط للاعبين المحترفين!", "MEGA VROOM VROOM KACHING WHOOSH!"),
new Copy("carSelect_Unlock", true, "Unlock","freischalten","desbloquear","开锁","開鎖","アンロック","터놓다","Ouvrir","Sbloccare","destravar","отпереть","فتح", "Honk!"),
new Copy("carSelect_NextUnlock", false, "Next unlock","Weiter Unlock","Siguiente desbloqueo","接下来解锁","接下來解鎖","次のロック解除","다음 잠금 해제","déverrouillage Suivant","Avanti di sblocco","próxima desbloqueio","Следующая разблокировка","فتح القادم", "Tsssshhhhhhhh"),
new Copy("quality_AutoSwitchTitle", false, "Boost Performance","Steigern Sie die Leistung","Performance Boost","提升性能","提升性能","ブーストパフォーマンス","부스트 성능","Boost Performance","Prestazioni Boost","Aumente a performance","Повышение производительности","أداء دفعة", "Tsssshhhhhhhh"),
new Copy("quality_AutoSwitchCallToAction", false, "Optimize quality settings for best performance on your device?","Optimieren Sie die Qualitätseinstellungen für die beste Leistung auf Ihrem Gerät?","Optimizar los ajustes de calidad para un mejor rendimiento en el dispositivo?","优化质量设置为您的设备上的最佳性能？","優化質量設置為您的設備上的最佳性能？","お使いのデバイスで最高のパフォーマンスを得るために品質の設定を最適化？","기기에 최적의 성능을 위해 품질 설정을 최적화?","Optimiser les paramètres de qualité pour une meilleure performance sur votre appareil?","Ottimizzare le impostazioni di qualità per le migliori prestazioni sul tuo dispositivo?","Otimizar as configurações de qualidade para um melhor desempenho no seu dispositivo?","Оптимизация параметров качества для лучшей производительности на устройстве?","تحسين إعدادات الجودة للحصول على أفضل أداء على جهازك؟", "Tsssshhhhhhhh"),
new Copy("quality_GoToSettings", false, "Yes","Ja","Sí","是","是","はい","예","Oui","sì","sim","да","نعم فعلا", "Beep!"),
new Copy("quality_Decline", false, "Not now","Nicht jetzt","Ahora no","不是现在","不是現在","今はやめろ","지금은","Pas maintenant","Non adesso","Agora não","Не сейчас","ليس الان", "Honk!"),
new Copy("level_desert", true, "Furious Road","Wüsten Strasse","Camino de furia","狂暴之路","狂暴之路","怒りの道","분노의 도로","route fureur","strada furia","estrada fúria","ярость дорога","الطريق الغضب", "Honk!"),
new Copy("level_renlato", true, "Renlato Coin Frenzy","Bonus-Münzen","monedas de bonificación","奖金硬币","獎金硬幣","ボーナスコイン","보너스 동전","Coins Bonus","monete bonus","moedas de bônus","Бонус Монеты","عملات المكافأة", "I honk for coins!"),
new Copy("level_china", true, "China","China","China","中国","中國","中国","중국","Chine","Cina","China","Китай","الصين", "I honk for coins!"),
new Copy("level_retro", true, "Runnin' Out","Am strand","correr más que","逃脱","逃脫","追い越します","달려서 이기다","dépasser","superare nella corsa","ultrapassar","опережать","تجاوز", "Honk!"),
new Copy("car_favorite", false, "Favorite Car","Favorit","favorito","喜爱","喜愛","お気に入り","특히 잘하는","préféré","favorito","favorito","любимый","المفضل", "Tsssshhhhhhhh"),
new Copy("mission_skip2", false, "Skip","vermeiden","evitar","避免","避免","避ける","기피","éviter","evitare","evitar","избежать","تجنب", "Tsssshhhhhhhh"),
new Copy("settings_Controls", false, "Controls","Steuerung","controles","控制","控制","コントロール","통제 수단","contrôles","controlli","controles","управления","ضوابط", "Tsssshhhhhhhh"),
new Copy("settings_Swipe", false, "Swipe","Swipe","golpe fuerte","刷卡","刷卡","スワイプ","강타","swipe","rubare","pancada forte","красть","صفعة", "Tsssshhhhhhhh"),
new Copy("settings_Tilt", false, "Tilt","Neigung","inclinación","倾斜","傾斜","チルト","경사","inclinaison","inclinazione","inclinar","наклон","إمالة", "Tsssshhhhhhhh"),
new Copy("settings_SelectControlScheme", false, "Select control scheme","wählen","escoger","选择","選擇","選択します","고르다","choisir","scegliere","escolher","выберите","أختر", "Tsssshhhhhhhh"),
new Copy("settings_ChangeControlsSettings", false, "You can change this any time in Settings","Du kannst dies jederzeit in den Einstellungen ändern","cambio en la configuración","在设置中更改","在設置中更改","設定の変更","설정의 변경","changement dans les paramètres","cambiamento in Impostazioni","alteração nas configurações","Изменение настроек","التغيير في إعدادات", "Tsssshhhhhhhh"),
new Copy("settings_HoldRemoteLikeThis", false, "Hold the remote like this","halten Sie es wie folgt aus","sostenerlo como esto","拿着它像这样","拿著它像這樣","このようにそれを保持します","이처럼 개최","tenir comme ça","tenerlo come questo","segurá-la como esta","держать его, как это","لأنه عقد مثل هذا", "Tsssshhhhhhhh"),
new Copy("unkown", false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty),
new Copy("renlato_CallToAction1", false, "Coin frenzy available for limited time","Münze Raserei für begrenzte Zeit","frenesí de monedas disponibles por tiempo limitado","适用于有限的时间内投币狂潮","適用於有限的時間內投幣狂潮","限られた時間のために利用可能なコイン狂乱","제한된 시간에 사용할 동전 열풍","frénésie Coin disponible pour un temps limité","frenesia della moneta disponibile per un tempo limitato","frenesi Coin disponíveis por tempo limitado","Монета безумство доступны для ограниченного времени","جنون عملة متاح لفترة محدودة", "Spuspuspu"),
new Copy("renlato_CallToAction2", false, "Hurry, coin frenzy now open","Bis Münze Raserei jetzt öffnen","Prisa, el frenesí de la moneda ya está abierto","快点，硬币狂潮现已开放","快點，硬幣狂熱，現在打開","急いで、コイン狂乱今オープン","서둘러, 동전 열풍은 이제 열","Se pièce frénésie maintenant ouverte","Presto, moneta frenesia ora aprire","Pressa, moeda frenesi agora abrir","Спешите, монета безумство в настоящее время открыть","على عجل، وأضرب الهيجان فتح الآن", "Vrooom"),
new Copy("renlato_Android_CallToAction1", false, "CHA CHING!","CHA CHING!","CHA CHING!","CHA CHING！","CHA CHING！","CHA CHING！","CHA 칭!","CHA CHING!","CHA CHING!","CHA CHING!","ЧА ЦЗИН!","تشا تشينغ!", "Vrooom"),
new Copy("renlato_Android_CallToAction2", false, "Want more coins?","Möchten Sie mehr Münzen?","¿Quieres más monedas?","想要更多的钱？","想要更多的錢？","より多くのコインをしたいですか？","더 많은 동전을 원하십니까?","Vous voulez plus de pièces de monnaie?","Vuoi più monete?","Quer mais moedas?","Хотите больше монет?","هل تريد المزيد من النقود؟", "Vrooom"),
new Copy("renlato_Android_Subtitle1", false, "Coin frenzy available for limited time","Münze Raserei für begrenzte Zeit","frenesí de monedas disponibles por tiempo limitado","适用于有限的时间内投币狂潮","適用於有限的時間內投幣狂潮","限られた時間のために利用可能なコイン狂乱","제한된 시간에 사용할 동전 열풍","frénésie Coin disponible pour un temps limité","frenesia della moneta disponibile per un tempo limitato","frenesi Coin disponíveis por tempo limitado","Монета безумство доступны для ограниченного времени","جنون عملة متاح لفترة محدودة", "Vrooom"),
new Copy("renlato_Android_Subtitle2", false, "Hurry, coin frenzy now open","Bis Münze Raserei jetzt öffnen","Prisa, el frenesí de la moneda ya está abierto","快点，硬币狂潮现已开放","快點，硬幣狂熱，現在打開","急いで、コイン狂乱今オープン","서둘러, 동전 열풍은 이제 열","Se pièce frénésie maintenant ouverte","Presto, moneta frenesia ora aprire","Pressa, moeda frenesi agora abrir","Спешите, монета безумство в настоящее время открыть","على عجل، وأضرب الهيجان فتح الآن", "Vrooom"),
new Copy("unkown01", false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty),
new Copy("renlato_TimeToUnlock", false, "Time to Unlock:","Time to Unlock:","Tiempo para desbloquear:","时间解锁：","時間解鎖：","ロックを解除するための時間：","시간의 잠금을 해제합니다 :","Il est temps de déverrouiller:","Tempo di sblocco:","Tempo Desbloquear:","Время для разблокировки:","الوقت لإطلاق:", "Vrooom"),
new Copy("renlato_TimeRemaining", false, "Time Remaining:","Verbleibende Zeit:","Tiempo restante:","剩余时间：","剩餘時間：","残り時間：","남은 시간:","Temps restant:","Tempo rimanente:","Tempo restante:","Времени осталось:","الوقت المتبقي:", "Vrooom"),
new Copy("renlato_WatchVideoTryAgain", false, "Watch a video to try again","Sehen Sie ein Video erneut zu versuchen","Mira un vídeo para volver a intentarlo","观看视频再试一次","觀看視頻再試一次","もう一度やり直してくださいビデオを見ます","다시 시도 동영상보기","Regardez une vidéo pour essayer à nouveau","Guarda un video per riprovare","Assista a um vídeo para tentar novamente","Посмотрите видео, чтобы попробовать еще раз","شاهد فيديو للمحاولة مرة أخرى", "Vrooom"),
new Copy("unkown02", false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty),
new Copy("unkown03", false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty),
new Copy("unkown04", false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty),
new Copy("unkown05", false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty),
new Copy("unkown06", false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty),
new Copy("NON_TRANSLATED", false, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty),
new Copy("setting_languagetranslated", false, "English","Deutsch","Español","简化字","傳統","日本語","한국어","Français","Italiano","Português","Русский","العربية", "Vroooom"),
new Copy("crosspromo_gamename", false, "ONE MORE LINE","ONE MORE LINE","ONE MORE LINE","ONE MORE LINE","ONE MORE LINE","ONE MORE LINE","ONE MORE LINE","ONE MORE LINE","ONE MORE LINE","ONE MORE LINE","ONE MORE LINE","ONE الخط أكثر","ONE MORE LINE"),
new Copy("//charsets\n", false, "1234567890:.,ABCDEFGHIJKLMNOPQRSTUVWXYZ","1234567890:.,ABCDEFGHIJKLMNOPQRSTUVWXYZ","1234567890:.,ABCDEFGHIJKLMNOPQRSTUVWXYZ","1234567890:.,ABCDEFGHIJKLMNOPQRSTUVWXYZ",string.Empty,"1234567890:.,ABCDEFGHIJKLMNOPQRSTUVWXYZ","1234567890:.,ABCDEFGHIJKLMNOPQRSTUVWXYZ","1234567890:.,ABCDEFGHIJKLMNOPQRSTUVWXYZ","1234567890:.,ABCDEFGHIJKLMNOPQRSTUVWXYZ","1234567890:.,ABCDEFGHIJKLMNOPQRSTUVWXYZ","1234567890:.,ABCDEFGHIJKLMNOPQRSTUVWXYZ","1234567890:.، ABCDEFGHIJKLMNOPQRSTUVWXYZ","1234567890:.، ABCDEFGHIJKLMNOPQRSTUVWXYZ")
        };

        /// <summary>
        /// Has no body of its own. The field initializers for updated, labels and _rows run before
        /// this empty constructor returns, so a new instance is fully populated as soon as it
        /// exists.
        /// </summary>
        public SheetCopy() {}

        /// <summary>
        /// Returns a fresh SheetEnumerator on every call. Two foreach loops, nested or interleaved,
        /// therefore each keep their own position and do not disturb each other.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            // The enumerator gets the sheet itself, not a snapshot of the rows. Array elements
            // replaced through ToArray during a walk are therefore seen by later steps.
            return new SheetEnumerator(this);
        }

        /// <summary>
        /// Cursor over one SheetCopy's rows. Being nested inside SheetCopy, it can read the private
        /// _rows field directly. Its only state is the sheet reference and a single integer
        /// position.
        /// </summary>
        private class SheetEnumerator : IEnumerator
        {
            /// <summary>
            /// The sheet whose rows are walked. It is set once by the constructor and never
            /// reassigned, so a cursor cannot be moved to another sheet.
            /// </summary>
            private SheetCopy t;
            /// <summary>
            /// Starts at -1, one slot before the first row, as IEnumerator expects. MoveNext must
            /// be called once before Current is read.
            /// </summary>
            private int idx = -1;

            /// <summary>
            /// Accepts whatever sheet it is given and stores it without checking. Only
            /// SheetCopy.GetEnumerator creates these, always passing itself, so the reference is
            /// never null there.
            /// </summary>
            public SheetEnumerator(SheetCopy t) {
                this.t = t;
            }

            /// <summary>
            /// Advances only while a further row exists. With 190 rows, idx goes -1, 0, 1 and so on
            /// up to 189, and the call that finds idx already at 189 returns false without
            /// incrementing. For an empty array the test is -1 &lt; -1, so the very first call
            /// returns false.
            /// </summary>
            public bool MoveNext() {
                // Compares against Length - 1 rather than Length, so idx is incremented only when
                // the resulting position is a valid index.
                if(idx < t._rows.Length - 1) {
                    idx++;
                    return true;
                }
                // Reaching the end leaves idx on the last row. Current read after a false MoveNext
                // therefore still returns the final row instead of throwing.
                return false;
            }

            /// <summary>
            /// Moves the cursor back before the first row, so the next MoveNext yields _rows[0]
            /// again. Nothing else needs resetting because the position is the enumerator's only
            /// changing state.
            /// </summary>
            public void Reset() {
                idx = -1;
            }

            public object Current {
                // Indexes the array with no guard of its own. If read before the first MoveNext,
                // or right after Reset (idx is -1), it throws IndexOutOfRangeException. The row
                // comes back typed as object, so callers cast it to Copy.
                get { return t._rows[idx]; }
            }
        }

        public int Length {
            // Always the size of the row array: 190 for the table as built. That is one more than
            // the highest index any named property uses (189), and it is the bound the enumerator
            // walks to.
            get { return _rows.Length; }
        }

        /// <summary>
        /// Positional access with no checks of its own. Any idx outside 0 to Length - 1, including
        /// negative values, makes the array access throw IndexOutOfRangeException. It returns the
        /// same Copy instance as the matching named property; for example, this[4] and setting_on
        /// give one object.
        /// </summary>
        public Copy this[int idx]
        {
            get { return _rows[idx]; }
        }

        /// <summary>
        /// Finds a row by id with a linear scan from index 0, so a lookup costs up to 190 string
        /// comparisons. If two rows ever shared an id, the one nearer the start would always win
        /// and the other could only be reached by position.
        /// </summary>
        public Copy this[string id] {
            get {
                for(int a = 0; a < _rows.Length; a++) {
                    // Uses the string == operator, which compares ordinally and is case-sensitive.
                    // "setting_on" returns _rows[4] after five comparisons, while "Setting_On" or
                    // "setting_on " with a trailing space matches nothing. The last row can only
                    // be found with its exact id, slashes and trailing newline included; the
                    // charsets property reaches it by position instead.
                    if(_rows[a].id == id) {
                        return _rows[a];
                    }
                }
                // A missing key is not an error: the method returns null, so callers must check
                // the result before reading from it. A null key also ends here, since no row in
                // this table has a null id.
                return null;
            }
        }

        /// <summary>
        /// Hands out the internal array itself, not a copy. Any element a caller replaces is then
        /// seen by both indexers, every named property and every enumerator of this instance. The
        /// array length cannot change, so callers can swap rows but never add or remove them this
        /// way.
        /// </summary>
        public Copy[] ToArray() {
            return _rows;
        }

        /// <summary>
        /// Each named property returns one fixed array slot, matching the row whose id equals the
        /// property name. This one is index 0. The mapping is not checked at runtime, so after a
        /// change in row order every index must be corrected by hand, or the property will quietly
        /// return a different message.
        /// </summary>
        public Copy home_loading_1 {
            // No allocation and no lookup: each call returns the same Copy object that _rows[0]
            // holds.
            get { return _rows[0]; }
        }

        public Copy home_free_car {
            get { return _rows[1]; }
        }

        /// <summary>
        /// Index 2 is the first row whose flag argument is true. The getter returns the row as
        /// stored and does nothing based on that flag.
        /// </summary>
        public Copy home_available {
            get { return _rows[2]; }
        }

        public Copy setting_music {
            get { return _rows[3]; }
        }

        /// <summary>
        /// Index 4. this["setting_on"] reaches the same Copy only after comparing ids at indexes 0
        /// to 4, so the property is the cheaper path to the same object.
        /// </summary>
        public Copy setting_on {
            get { return _rows[4]; }
        }

        public Copy setting_off {
            get { return _rows[5]; }
        }

        /// <summary>
        /// Index 6. The en, de, es, fr and it columns of this row hold identical text, so
        /// similar-looking columns cannot be used to tell which language a string came from.
        /// </summary>
        public Copy setting_ok {
            get { return _rows[6]; }
        }

        public Copy setting_soundFX {
            get { return _rows[7]; }
        }

        public Copy setting_notif {
            get { return _rows[8]; }
        }

        public Copy setting_flip {
            get { return _rows[9]; }
        }

        /// <summary>
        /// Index 10. In this row the car column repeats the en column, so that column is not always
        /// a distinct string.
        /// </summary>
        public Copy setting_restore {
            get { return _rows[10]; }
        }

        /// <summary>
        /// Index 11. Like every getter here, it never creates a row; repeated calls return one and
        /// the same instance for the life of this SheetCopy.
        /// </summary>
        public Copy home_more {
            get { return _rows[11]; }
        }

        public Copy info_credits {
            get { return _rows[12]; }
        }

        public Copy info_follow {
            get { return _rows[13]; }
        }

        public Copy track_select {
            get { return _rows[14]; }
        }

        /// <summary>
        /// Index 15 starts a pair of flagged rows: mission_reward at 15 and mission_skip at 16 were
        /// both built with true as their second argument.
        /// </summary>
        public Copy mission_reward {
            get { return _rows[15]; }
        }

        public Copy mission_skip {
            get { return _rows[16]; }
        }

        /// <summary>
        /// Index 17. Its text has no ^ or # markers, unlike the mission rows that start at 34.
        /// </summary>
        public Copy mission_double {
            get { return _rows[17]; }
        }

        public Copy end_collected {
            get { return _rows[18]; }
        }

        public Copy end_total_dist {
            get { return _rows[19]; }
        }

        public Copy end_average {
            get { return _rows[20]; }
        }

        public Copy end_crashes {
            get { return _rows[21]; }
        }

        /// <summary>
        /// Index 22, another row whose flag argument is true; the flag travels with the Copy and is
        /// not read in this class.
        /// </summary>
        public Copy game_newrecord {
            get { return _rows[22]; }
        }

        public Copy car_earn2x {
            // Index 23. This row's car column repeats its en text.
            get { return _rows[23]; }
        }

        public Copy update_youreceive {
            get { return _rows[24]; }
        }

        public Copy update_update_to_receive {
            get { return _rows[25]; }
        }

        public Copy update_newversion {
            get { return _rows[26]; }
        }

        public Copy update_notes {
            get { return _rows[27]; }
        }

        public Copy update_version {
            get { return _rows[28]; }
        }

        public Copy update_nothanks {
            // Index 29 closes the run of update rows that starts at 24; the later update rows sit
            // at 86 and 87, so the update rows are not contiguous.
            get { return _rows[29]; }
        }

        public Copy training_title {
            get { return _rows[30]; }
        }

        public Copy training_complete {
            get { return _rows[31]; }
        }

        public Copy training_drag {
            get { return _rows[32]; }
        }

        /// <summary>
        /// Index 33. Its text contains a # marker inside the sentence, and its car column repeats
        /// the en text. The getter returns the row untouched, so any filling of the marker is left
        /// to whoever reads it.
        /// </summary>
        public Copy training_instructions {
            get { return _rows[33]; }
        }

        /// <summary>
        /// Index 34 holds a ^ marker in the en text. The mission rows are spread over 15 to 17, 34
        /// to 47, 54 and 163, so code that walks them must use ids or these properties rather than
        /// one index range.
        /// </summary>
        public Copy mission_distance {
            get { return _rows[34]; }
        }

        /// <summary>
        /// Index 35 was built with true as its flag, while the neighbouring mission_complete at 36
        /// was built with false.
        /// </summary>
        public Copy mission_num {
            get { return _rows[35]; }
        }

        public Copy mission_complete {
            get { return _rows[36]; }
        }

        public Copy mission_skipped {
            get { return _rows[37]; }
        }

        public Copy car_unlockat {
            get { return _rows[38]; }
        }

        public Copy mission_coins {
            get { return _rows[39]; }
        }

        public Copy mission_drift_seconds {
            get { return _rows[40]; }
        }

        public Copy mission_coin_streak {
            get { return _rows[41]; }
        }

        /// <summary>
        /// Index 42. Its en text holds the ^ marker twice and one #, so a single marker type can
        /// appear more than once in a string.
        /// </summary>
        public Copy mission_distance_combined {
            get { return _rows[42]; }
        }

        public Copy mission_coins_total {
            get { return _rows[43]; }
        }

        /// <summary>
        /// Index 44. Like the rows at 42 and 43, its text ends with a bracketed # and ^ pair,
        /// stored as plain characters.
        /// </summary>
        public Copy mission_drift_combined {
            get { return _rows[44]; }
        }

        public Copy mission_doublecoins {
            get { return _rows[45]; }
        }

        public Copy mission_missionbonus {
            get { return _rows[46]; }
        }

        /// <summary>
        /// Index 47 ends the contiguous block of mission rows that began at 34.
        /// </summary>
        public Copy mission_pickups {
            get { return _rows[47]; }
        }

        public Copy end_distance {
            get { return _rows[48]; }
        }

        public Copy end_best {
            get { return _rows[49]; }
        }

        public Copy end_coins {
            get { return _rows[50]; }
        }

        public Copy end_totalcoins {
            get { return _rows[51]; }
        }

        public Copy end_totalcrashes {
            get { return _rows[52]; }
        }

        public Copy end_distancebonus {
            get { return _rows[53]; }
        }

        /// <summary>
        /// Index 54, a separate row from mission_complete at 36; the two ids differ only by a final
        /// letter, so a string lookup must spell the id exactly.
        /// </summary>
        public Copy mission_completed {
            get { return _rows[54]; }
        }

        public Copy training_success {
            get { return _rows[55]; }
        }

        public Copy training_replaytutorial {
            get { return _rows[56]; }
        }

        public Copy screen_about {
            get { return _rows[57]; }
        }

        public Copy screen_everyplay {
            get { return _rows[58]; }
        }

        public Copy screen_selectcar {
            get { return _rows[59]; }
        }

        public Copy screen_rewards {
            get { return _rows[60]; }
        }

        /// <summary>
        /// Index 61, inside the run of screen rows from 57 to 68, which are laid out one after
        /// another.
        /// </summary>
        public Copy screen_fullscreenad {
            get { return _rows[61]; }
        }

        public Copy screen_achievements {
            get { return _rows[62]; }
        }

        public Copy screen_leaderboards {
            get { return _rows[63]; }
        }

        public Copy screen_selectevent {
            get { return _rows[64]; }
        }

        public Copy screen_missions {
            get { return _rows[65]; }
        }

        public Copy screen_othergames {
            get { return _rows[66]; }
        }

        public Copy screen_share {
            get { return _rows[67]; }
        }

        public Copy screen_settings {
            get { return _rows[68]; }
        }

        /// <summary>
        /// Index 69. The text columns contain a # marker, stored as written.
        /// </summary>
        public Copy crosspromo_text {
            get { return _rows[69]; }
        }

        /// <summary>
        /// Index 70 and its neighbour crosspromo_no at 71 were both built with true as their flag
        /// argument.
        /// </summary>
        public Copy crosspromo_yes {
            get { return _rows[70]; }
        }

        public Copy crosspromo_no {
            get { return _rows[71]; }
        }

        public Copy setting_language {
            get { return _rows[72]; }
        }

        public Copy setting_sensitivity {
            get { return _rows[73]; }
        }

        /// <summary>
        /// Index 74 begins four flagged level rows at 74 to 77. The other level rows sit at 158 to
        /// 161, so the levels cannot be walked as a single range.
        /// </summary>
        public Copy level_gymkhana {
            get { return _rows[74]; }
        }

        public Copy level_forest {
            get { return _rows[75]; }
        }

        public Copy level_city {
            get { return _rows[76]; }
        }

        public Copy level_iceroad {
            get { return _rows[77]; }
        }

        /// <summary>
        /// Index 78. Its en text ends with a space after the colon, which is kept exactly as
        /// written; other columns of the same row may not end that way.
        /// </summary>
        public Copy levelselect_distancereq {
            get { return _rows[78]; }
        }

        public Copy levelselect_taptostart {
            get { return _rows[79]; }
        }

        public Copy levelselect_insane {
            get { return _rows[80]; }
        }

        /// <summary>
        /// Index 81 begins the flagged car rows at 81 to 85. car_locked, car_unlock and
        /// carSelect_Unlock live at 82, 101 and 152, each a different row.
        /// </summary>
        public Copy car_customise {
            get { return _rows[81]; }
        }

        public Copy car_locked {
            get { return _rows[82]; }
        }

        public Copy car_freecarexclamation {
            get { return _rows[83]; }
        }

        public Copy car_randomcar {
            get { return _rows[84]; }
        }

        public Copy car_notowned {
            get { return _rows[85]; }
        }

        public Copy update_reward {
            get { return _rows[86]; }
        }

        public Copy update_gameupdated {
            get { return _rows[87]; }
        }

        /// <summary>
        /// Index 88 begins five consecutive flagged game rows at 88 to 92; game_login and
        /// game_logout at 98 and 99 are also flagged.
        /// </summary>
        public Copy game_removeads {
            get { return _rows[88]; }
        }

        public Copy game_share {
            get { return _rows[89]; }
        }

        public Copy game_resetdata {
            get { return _rows[90]; }
        }

        public Copy game_purchase {
            get { return _rows[91]; }
        }

        public Copy game_everyplay {
            get { return _rows[92]; }
        }

        /// <summary>
        /// Indexes 93 to 97 hold slider_min, slider_low, slider_normal, slider_high and slider_max
        /// in that order. Reaching them as 93 plus an offset works only while this order and
        /// starting position stay the same.
        /// </summary>
        public Copy slider_min {
            get { return _rows[93]; }
        }

        public Copy slider_low {
            get { return _rows[94]; }
        }

        public Copy slider_normal {
            get { return _rows[95]; }
        }

        public Copy slider_high {
            get { return _rows[96]; }
        }

        /// <summary>
        /// Index 97 ends the slider run. The setting_quality rows at 147 to 149 are a separate,
        /// shorter set of levels.
        /// </summary>
        public Copy slider_max {
            get { return _rows[97]; }
        }

        public Copy game_login {
            get { return _rows[98]; }
        }

        public Copy game_logout {
            get { return _rows[99]; }
        }

        public Copy game_title {
            // Index 100. The same Copy is returned on every call, no matter which column a caller
            // reads from it.
            get { return _rows[100]; }
        }

        public Copy car_unlock {
            get { return _rows[101]; }
        }

        public Copy track_newtrackunlocked {
            get { return _rows[102]; }
        }

        public Copy about_batterietext {
            get { return _rows[103]; }
        }

        public Copy car_entercode {
            get { return _rows[104]; }
        }

        public Copy settings_support {
            get { return _rows[105]; }
        }

        public Copy notification_title {
            get { return _rows[106]; }
        }

        public Copy notification_message {
            get { return _rows[107]; }
        }

        /// <summary>
        /// Index 108. quality_GoToSettings at 156 carries identical text in its language columns
        /// but is a separate row with its own id, so the two can diverge without affecting each
        /// other.
        /// </summary>
        public Copy notification_positive {
            get { return _rows[108]; }
        }

        public Copy notification_negative {
            get { return _rows[109]; }
        }

        public Copy rating_title {
            get { return _rows[110]; }
        }

        public Copy rating_message {
            get { return _rows[111]; }
        }

        /// <summary>
        /// Index 112, one of the three rating rows at 112 to 114 that follow rating_title and
        /// rating_message at 110 and 111.
        /// </summary>
        public Copy rating_positive {
            get { return _rows[112]; }
        }

        public Copy rating_negative {
            get { return _rows[113]; }
        }

        public Copy rating_remind {
            get { return _rows[114]; }
        }

        public Copy settings_loadCloudData {
            get { return _rows[115]; }
        }

        public Copy game_offlineMode {
            get { return _rows[116]; }
        }

        /// <summary>
        /// Index 117. Together with leaderboard_allTime at 118, these are the last flagged rows
        /// before carSelect_Unlock at 152.
        /// </summary>
        public Copy leaderboard_today {
            get { return _rows[117]; }
        }

        public Copy leaderboard_allTime {
            get { return _rows[118]; }
        }

        /// <summary>
        /// Indexes 119 to 125 hold seven newcar_CallToAction rows, 126 to 130 the five Android
        /// call-to-action rows, and 131 to 136 the six Android subtitles. Each name ends in a
        /// number, but each is still reached through its own fixed index.
        /// </summary>
        public Copy newcar_CallToAction1 {
            get { return _rows[119]; }
        }

        public Copy newcar_CallToAction2 {
            get { return _rows[120]; }
        }

        public Copy newcar_CallToAction3 {
            get { return _rows[121]; }
        }

        public Copy newcar_CallToAction4 {
            get { return _rows[122]; }
        }

        public Copy newcar_CallToAction5 {
            get { return _rows[123]; }
        }

        public Copy newcar_CallToAction6 {
            get { return _rows[124]; }
        }

        public Copy newcar_CallToAction7 {
            get { return _rows[125]; }
        }

        /// <summary>
        /// Index 126 shares its language texts with newcar_CallToAction3 at 121 but differs in the
        /// car column; they are separate Copy objects.
        /// </summary>
        public Copy newcar_Android_CallToAction1 {
            get { return _rows[126]; }
        }

        public Copy newcar_Android_CallToAction2 {
            get { return _rows[127]; }
        }

        public Copy newcar_Android_CallToAction3 {
            get { return _rows[128]; }
        }

        public Copy newcar_Android_CallToAction4 {
            get { return _rows[129]; }
        }

        public Copy newcar_Android_CallToAction5 {
            get { return _rows[130]; }
        }

        /// <summary>
        /// Index 131 repeats the language texts of index 119 in a separate row, so an edit to one
        /// leaves the other unchanged.
        /// </summary>
        public Copy newcar_Android_Subtitle1 {
            get { return _rows[131]; }
        }

        public Copy newcar_Android_Subtitle2 {
            get { return _rows[132]; }
        }

        public Copy newcar_Android_Subtitle3 {
            get { return _rows[133]; }
        }

        public Copy newcar_Android_Subtitle4 {
            get { return _rows[134]; }
        }

        public Copy newcar_Android_Subtitle5 {
            get { return _rows[135]; }
        }

        public Copy newcar_Android_Subtitle6 {
            get { return _rows[136]; }
        }

        /// <summary>
        /// Indexes 137 to 144 alternate between Title and Subtitle rows in pairs, so each title's
        /// subtitle sits at the next index.
        /// </summary>
        public Copy message_PurchaseStartFailTitle {
            get { return _rows[137]; }
        }

        /// <summary>
        /// Index 138 has the same texts as index 140; they are still two Copy objects reached by
        /// different properties.
        /// </summary>
        public Copy message_PurchaseStartFailSubtitle {
            get { return _rows[138]; }
        }

        public Copy message_PurchaseCompleteFailTitle {
            get { return _rows[139]; }
        }

        public Copy message_PurchaseCompleteFailSubtitle {
            get { return _rows[140]; }
        }

        public Copy message_FinishRestoreTitle {
            get { return _rows[141]; }
        }

        public Copy message_FinishRestoreSubtitle {
            get { return _rows[142]; }
        }

        public Copy message_PurchaseApprovedTitle {
            get { return _rows[143]; }
        }

        public Copy message_PurchaseApprovedSubtitle {
            get { return _rows[144]; }
        }

        public Copy setting_lowPerformance {
            get { return _rows[145]; }
        }

        public Copy setting_quality {
            get { return _rows[146]; }
        }

        /// <summary>
        /// Indexes 147 to 149 hold the low, medium and high quality rows in that order, directly
        /// after setting_quality at 146.
        /// </summary>
        public Copy setting_quality_low {
            get { return _rows[147]; }
        }

        public Copy setting_quality_medium {
            get { return _rows[148]; }
        }

        public Copy setting_quality_high {
            get { return _rows[149]; }
        }

        public Copy message_CarCodeFail {
            get { return _rows[150]; }
        }

        /// <summary>
        /// Index 151. Its car column holds a longer string than most rows, and nothing in this
        /// class limits the length of any column.
        /// </summary>
        public Copy message_HamburginiDesc {
            get { return _rows[151]; }
        }

        public Copy carSelect_Unlock {
            get { return _rows[152]; }
        }

        public Copy carSelect_NextUnlock {
            get { return _rows[153]; }
        }

        public Copy quality_AutoSwitchTitle {
            get { return _rows[154]; }
        }

        public Copy quality_AutoSwitchCallToAction {
            get { return _rows[155]; }
        }

        public Copy quality_GoToSettings {
            get { return _rows[156]; }
        }

        public Copy quality_Decline {
            get { return _rows[157]; }
        }

        /// <summary>
        /// Index 158 begins the second group of flagged level rows, running through 161.
        /// </summary>
        public Copy level_desert {
            get { return _rows[158]; }
        }

        public Copy level_renlato {
            get { return _rows[159]; }
        }

        public Copy level_china {
            get { return _rows[160]; }
        }

        public Copy level_retro {
            get { return _rows[161]; }
        }

        public Copy car_favorite {
            get { return _rows[162]; }
        }

        public Copy mission_skip2 {
            get { return _rows[163]; }
        }

        public Copy settings_Controls {
            get { return _rows[164]; }
        }

        public Copy settings_Swipe {
            get { return _rows[165]; }
        }

        public Copy settings_Tilt {
            get { return _rows[166]; }
        }

        public Copy settings_SelectControlScheme {
            get { return _rows[167]; }
        }

        public Copy settings_ChangeControlsSettings {
            get { return _rows[168]; }
        }

        public Copy settings_HoldRemoteLikeThis {
            get { return _rows[169]; }
        }

        /// <summary>
        /// Index 170. Every text column of this row is string.Empty, so reading any language from
        /// it gives an empty string, not null.
        /// </summary>
        public Copy unkown {
            get { return _rows[170]; }
        }

        /// <summary>
        /// Indexes 171 to 176 hold the six renlato notification rows. renlato_TimeToUnlock and the
        /// two rows after it resume at 178, after the empty row at 177.
        /// </summary>
        public Copy renlato_CallToAction1 {
            get { return _rows[171]; }
        }

        public Copy renlato_CallToAction2 {
            get { return _rows[172]; }
        }

        public Copy renlato_Android_CallToAction1 {
            get { return _rows[173]; }
        }

        public Copy renlato_Android_CallToAction2 {
            get { return _rows[174]; }
        }

        public Copy renlato_Android_Subtitle1 {
            get { return _rows[175]; }
        }

        public Copy renlato_Android_Subtitle2 {
            get { return _rows[176]; }
        }

        /// <summary>
        /// Index 177 is another all-empty row. Its id differs from the one at 170, so
        /// this["unkown01"] and this["unkown"] return different objects.
        /// </summary>
        public Copy unkown01 {
            get { return _rows[177]; }
        }

        public Copy renlato_TimeToUnlock {
            get { return _rows[178]; }
        }

        public Copy renlato_TimeRemaining {
            get { return _rows[179]; }
        }

        public Copy renlato_WatchVideoTryAgain {
            get { return _rows[180]; }
        }

        /// <summary>
        /// Indexes 181 to 185 are five consecutive all-empty rows whose ids end in 02 to 06. The
        /// string indexer must scan past all the earlier rows to reach any of them.
        /// </summary>
        public Copy unkown02 {
            get { return _rows[181]; }
        }

        public Copy unkown03 {
            get { return _rows[182]; }
        }

        public Copy unkown04 {
            get { return _rows[183]; }
        }

        public Copy unkown05 {
            get { return _rows[184]; }
        }

        public Copy unkown06 {
            get { return _rows[185]; }
        }

        /// <summary>
        /// Index 186 holds string.Empty in every text column, like the unkown rows, and is reached
        /// the same way by position.
        /// </summary>
        public Copy NON_TRANSLATED {
            get { return _rows[186]; }
        }

        /// <summary>
        /// Index 187. Each language column holds a different string, while the car column follows
        /// the same pattern as most rows.
        /// </summary>
        public Copy setting_languagetranslated {
            get { return _rows[187]; }
        }

        /// <summary>
        /// Index 188. In this row the car column is the last constructor argument like everywhere
        /// else, though its text matches most of the language columns.
        /// </summary>
        public Copy crosspromo_gamename {
            get { return _rows[188]; }
        }

        /// <summary>
        /// Index 189, the last slot. If rows are removed so that fewer than 190 remain, this getter
        /// is the first to throw IndexOutOfRangeException. The property name differs from the
        /// stored id, which carries a // prefix and a trailing newline, so this["charsets"] returns
        /// null while this property returns the row.
        /// </summary>
        public Copy charsets {
            // In this row the zh_TW column is string.Empty while every other text column is
            // filled.
            get { return _rows[189]; }
        }
    }
}
