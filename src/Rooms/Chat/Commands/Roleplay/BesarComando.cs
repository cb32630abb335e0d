/*
 * Lets a player kiss another player in the same room. After the usage, cooldown, identity and
 * block checks, each side emits an emote through Juego.Chat and a short-lived effect is played on
 * both. The "interaccion" counter in MultiplesColisiones is shared with the slap and spit
 * commands, so using any one of them puts all three on the same cooldown of 20.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms.Chat.Commands;

using Plus.HabboHotel.Rooms;
using System.Threading;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class BesarComando : IChatCommand
    {
        public string PermissionRequired
        {
            get { return "comando_interacciones_besar"; }
        }

        public string Parameters
        {
            get { return "%usuario%"; }
        }

        public string Description
        {
            get { return "Besar otro usuario."; }
        }
        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (Params.Length != 2)
            {
                Session.SendWhisper("Uso del comando - :besar %usuario%", 1);
                return;
            }

            string Nombre = Params.Length >= 1 ? Params[1] : "";

            if (string.IsNullOrEmpty(Nombre))
            {
                Session.SendWhisper("No se encontro el usuario.", 1);
                return;
            }

            // The key is created with 0 on first use so the indexer reads below cannot throw
            // KeyNotFoundException.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("interaccion"))
            {
                Session.GetRoleplay().MultiplesColisiones.Add("interaccion", 0);
            }
            if (Session.GetRoleplay().MultiplesColisiones["interaccion"] > 0)
            {
                Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["interaccion"] + "/20]", 1);
                return;
            }
            GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(Nombre);

            // The target must be online, must not be the caller (compared by username), and must
            // be in the caller's current room.
            if (Target == null || Target.GetHabbo().Username == Session.GetHabbo().Username || Session.GetHabbo().CurrentRoomId != Target.GetHabbo().CurrentRoomId)
            {
                Session.SendWhisper("No se encontro el usuario o eres tu mismo.", 1);
                return;
            }

            // Bloqueados belongs to the target, so a target who has blocked the caller's id
            // refuses the interaction.
            if (Target.GetRoleplay().Bloqueados.Contains(Session.GetHabbo().Id))
            {
                Session.SendWhisper("No puedes interactuar con este usuario.", 1);
                return;
            }

            // When this proximity check with 1 fails, no message is sent, but the cooldown below
            // is still set.
            if (Session.GetRoleplay().DistanciaUsuario(Session.GetRoleplay().GetRoomUser, Target.GetRoleplay().GetRoomUser, 1))
            {
                HabboHotel.Roleplay.Juego.Chat(Session, "*se inclina hacia " + Target.GetHabbo().Username + " y le da un pequeño beso en los labios*", 16);
                HabboHotel.Roleplay.Juego.Chat(Target, "*se sonroja por el beso de " + Session.GetHabbo().Username + "*", 16);
                // A separate thread runs the effect so the two-second wait does not hold up
                // command handling. Each player's conditions are checked again after the sleep,
                // since they may have started driving or equipped a weapon in the meantime.
                new Thread(() =>
                {
                    // The effect is applied unless the player is driving or armed, so the car's
                    // or weapon's own effect is left alone.
                    if (!Session.GetRoleplay().Conduciendo && Session.GetRoleplay().ArmaEquipada == null)
                    {
                        Session.GetHabbo().Effects().ApplyEffect(9);
                    }
                    if (!Target.GetRoleplay().Conduciendo && Target.GetRoleplay().ArmaEquipada == null)
                    {
                        Target.GetHabbo().Effects().ApplyEffect(9);
                    }
                    // Effect 9 stays on for 2000 ms before ApplyEffect(0) replaces it.
                    Thread.Sleep(2000);
                    if (!Session.GetRoleplay().Conduciendo && Session.GetRoleplay().ArmaEquipada == null)
                    {
                        Session.GetHabbo().Effects().ApplyEffect(0);
                    }
                    if (!Target.GetRoleplay().Conduciendo && Target.GetRoleplay().ArmaEquipada == null)
                    {
                        Target.GetHabbo().Effects().ApplyEffect(0);
                    }
                }).Start();
            }
            // Setting 20 blocks the next interaction until the counter is back to 0; the whisper
            // above shows it as n/20.
            Session.GetRoleplay().MultiplesColisiones["interaccion"] = 20;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
