/*
 * Staff chat command that gives a weapon to an online player. After checking arguments and finding
 * the target, it resolves the typed name through the weapons manager. It turns down a weapon the
 * player already holds in MisArmas; otherwise it adds the weapon, posts a chat line from the
 * target and sends a staff alert.
 */
using Plus.HabboHotel.Roleplay;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    using Armas = Plus.HabboHotel.Roleplay.Armas;
    class DarArmaComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_staff_dar_arma"; }
        }
        public string Parameters
        {
            get { return "%usuario% %arma%"; }
        }
        public string Description
        {
            get { return "Dar un arma a un usuario"; }
        }
        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 3)
            {
                Session.SendWhisper("Error en la sintaxis del comando - :dararma <usuario> <arma>.");
                return;
            }
            string Username = Params.Length >= 1 ? Params[1] : "";
            // The weapon name is taken from index 2 onward through MergeParams; with exactly three
            // entries allowed, that is the third word.
            string Arma = Params.Length >= 2 ? CommandManager.MergeParams(Params, 2) : "";

            if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Arma))
            {
                Session.SendWhisper("No se encontro el usuario o el arma");
                return;
            }

            GameClients.GameClient client = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Username);

            if (client == null)
            {
                Session.SendWhisper("No se encontro el usuario");
                return;
            }

            // A null result from GenObArmas ends the command with a whisper before any ownership
            // check.
            Armas.EstructuraArma objArma = PlusEnvironment.GetGame().ObArmasAdministrador().GenObArmas(Arma);

            if (objArma == null)
            {
                Session.SendWhisper("No se encontro el arma");
                return;
            }

            // Ownership is checked by weapon Id in MisArmas; a duplicate only posts a chat line
            // from the caller and changes nothing.
            if (client.GetRoleplay().MisArmas.ContainsKey(objArma.Id))
            {
                Juego.Chat(Session, "*intento darle un arma a " + client.GetHabbo().Username + ", pero ya contaba con ella*", 3);
                return;
            }

            // AgregarArma receives true as its second argument; the messages after it use the name
            // as typed, not a name from the resolved structure.
            client.GetRoleplay().AgregarArma(objArma, true);

            Juego.Chat(client, "*recibio un " + Arma + " (arma nueva) por parte de un staff*", 6);
            PlusEnvironment.GetGame().GetClientManager().StaffAlert(Session, Session.GetHabbo().Username + " le dio a " + client.GetHabbo().Username + " un arma nueva ( " + Arma + ")", 0, true);
        }
    }
}
