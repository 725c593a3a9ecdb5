using UnityEngine;

/// <summary>
/// No explicit values, so each state's number is its position; inserting a member renumbers all
/// later states and shifts any stored or serialized value.
/// </summary>
public enum FaceBookStates
{
        //Estados iniciais
        ST_00_IDDLE,//estado mais abaixo de todos - para o sistema iniciar
        /// <summary>
        /// The ST_NN prefixes only group states by step; the enum value comes from declaration
        /// order, not from the digits.
        /// </summary>
        ST_00_LEVEL_LOADED,//estado inicial que o Applet sabe que a primeira fase terminou de ser carregada
        ST_01_NOT_MOBILE,//ja le a primeira fase carregada, se estiver em uma nao mobile, sai do fase

        //Vai configurar no FB
        ST_02_INIT_FALSE,//estado do Manager do FB, para ser configurado Cada uma das fases
        ST_02_INIT_LOADER,//inicializando na loading
        ST_02_INIT_LEADERBOARD,//inicializado na tela Leaderboard
        ST_02_INIT_ENDGAME,//inicializado na tela End Game
        ST_02_INIT_GAMEPLAY,//inicializado na tela GamePlay
        ST_02_INIT_STORE,//inicializando na loja
        ST_02_INIT_MAINMENU,//inicializando a tela inicial do jogo
        ST_02_INIT_SETTINGS,//inicializando na tela de configuração da FB

        /// <summary>
        /// Reached after one of the ST_02_INIT_* screen variants above, which differ only by the
        /// screen that started setup.
        /// </summary>
        ST_02_INITIALIZED, //fase em que o FB ja foi inicilizado

        //le a tela inicial que o FB foi confgurado
        ST_03_READ_FOR_TASK, //o FB estah finalmente inicilizado

        //Executa as tarefas do FB
        ST_04_DO_TASK_GET_SCORES,//executa a Tarefa de pegar os scores
        ST_04_DO_TASK_POST_SCORE,//executa a Tarefa de postar o score
        ST_04_DO_TASK_CHECK_LIKE,//executa a tarefa de checkar o like
        ST_04_DO_TASK_POST_WALL,//executa a Tarefa de postar no mural

        /// <summary>
        /// Optional tasks sit after the four core tasks so adding them did not renumber those.
        /// </summary>
        ST_04_DO_TASK_INVITE_FRIENDS, //OPCIONAL
        ST_04_DO_TASK_LOGIN, //OPCIONAL

        //Diz que colocou certas definições
        ST_05_SETTING_BEHAVIOR_READ,//entra na funcão para ler comportamento do FB
        ST_05_SETTING_BEHAVIOR_POST,//entra na funcão para postar comportamento do FB
        ST_06_BEHAVIOR_OK,//Estado em que o FB foi colocado nos Comportamentos Corretos

        //estados de caso o FB nao tenha inicializado
        ST_07_NOT_CONNECTED,//estado em que o FB esta desconectado
        ST_07_WAIT_CONNECT,//aguardando a conexao com o FB
        ST_07_CONNECTED,//estado em que o FB esta conectado

        //Casos de in game comportamento
        ST_08_INGAME_CHECK_BEAT_PLAYER, //OPCIONAL

        //depois de executar os comando
        ST_09_GETTING_ME,//pegando as informacoes do Facebook do seu usuario e nome
        ST_09_GET_ME_OK,//pegamos as informacoes do Facebook do nosso usuario
        /// <summary>
        /// Each task has a 10_1 in-progress and 10_2 finished pair; keep new tasks paired the same
        /// way.
        /// </summary>
        ST_10_1_GETTING_SCORES,//indo buscar os scores dos usuarios - SCRIPT
        ST_10_2_GET_SCORES_OK,//ja pegou os scores do FB - SCRIPT
        ST_10_1_POSTING_SCORE,//indo mandar para o FB o novo score - SCRIPT
        ST_10_2_POST_SCORE_OK,//ja postou o score no FB - SCRIPT
        ST_10_1_CHECKING_LIKE,//confirmando os likes - SCRIPT
        ST_10_2_CHECK_LIKE_OK,//ja confirmou os Likes - SCRIPT
        ST_10_1_POSTING_WALL,//postando no mural os Likes - SCRIPT
        ST_10_2_POST_WALL_OK,//ja postou minha selfie no Mural - SCRIPT

        //Estado final, o que faz no final.
        ST_11_DISCONNECT_FB, //estado que abandona o processo de connect com o FB
        ST_99_TASK_DONE,//estado em que elas foram finalizadas com sucesso




        //estados de ERROS que podem ter ocorrido ao enviar o codigo do FB
        ERR_01_NO_INTERNET_CONNECTION,
        ERR_02_ERROR_LOGIN,
        ERR_03_GENERAL_ERROR,
}
