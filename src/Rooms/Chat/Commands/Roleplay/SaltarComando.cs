/*
 * Posts "*comenzo a saltar*" as a PASEAR chat line and arms the 20-unit "interaccion" cooldown,
 * with no arguments read. The same key gates GirarComando, RespirarComando, LamerPiesComando,
 * MocoComando and PatearComando, so this command and those lock each other out while the value is
 * positive.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Achievements;
using Plus.Roleplay.Representations;
namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class SaltarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_interacciones_saltar"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Comenzar a saltar."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // The key is added at 0 so that the indexer read does not throw on first use.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("interaccion"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("interaccion", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["interaccion"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["interaccion"] + "/20]", 1);
                return;
            }
           
            Plus.HabboHotel.Roleplay.Juego.Chat(Session, "*comenzo a saltar*", ChatMessageType.PASEAR);
            
            // Set only after the chat line has been sent; a refused call returns earlier and
            // leaves the counter as it was.
            Session.GetRoleplay().MultiplesColisiones["interaccion"] = 20;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
