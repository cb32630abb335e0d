/*
 * Staff command that adds a single word to the chat filter through the chat manager, passing the
 * caller's user id, then confirms with a whisper.
 */
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class FiltroComando : IChatCommand
    {
        public string PermissionRequired => "comando_staff_filtro";
        public string Parameters => "%filtro%";
        public string Description => "Agregar hotel al filtro.";
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Exactly one word is accepted; input with spaces splits into more parameters and
            // fails this count.
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :filtro %hotel/palabra%", 0);
            }
            else
            {
                PlusEnvironment.GetGame().GetChatManager().GetFilter().AgregarFiltro(Params[1], Session.GetHabbo().Id);
                Session.SendWhisper("Se añadio al filtro: " + Params[1], 0);
            }
        }
    }
}
