/*
 * Posts the emote "*comenzo a girar*" as a PASEAR chat line for the sender, takes no arguments,
 * and then sets the "interaccion" cooldown to 20. SaltarComando, RespirarComando,
 * LamerPiesComando, MocoComando and PatearComando share that key, so using any of them refuses
 * this command while the value stays above zero.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Achievements;
using Plus.Roleplay.Representations;
namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class GirarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_interacciones_girar"; }
        }

        public string Parameters
        {
            get { return ""; }
        }

        public string Description
        {
            get { return "Comenzar a girar."; }
        }

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Seeding 0 avoids a KeyNotFoundException from the indexer on a user's first
            // interaction.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("interaccion"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("interaccion", 0);
            }

            if (Session.GetRoleplay().MultiplesColisiones["interaccion"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["interaccion"] + "/20]", 1);
                return;
            }
           
            Plus.HabboHotel.Roleplay.Juego.Chat(Session, "*comenzo a girar*", ChatMessageType.PASEAR);
            
            // E.g. after this line a following SaltarComando whispers "Relajate! [20/20]" until
            // the value drops.
            Session.GetRoleplay().MultiplesColisiones["interaccion"] = 20;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
