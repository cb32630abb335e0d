/*
 * Lets a pharmacy worker, or a holder of the company-commands right, offer a first-aid kit or an
 * energy drink to another online player. As in the drug command, callers with neither the right
 * nor a company get no reply, while employees in another job or off shift are told they cannot use
 * it. Checks run in order: argument count, the "vender_medicina" cooldown, the pharmacy room,
 * names, target and self-sale. A switch then picks the item, refuses at a stock of 100 and stores
 * the offer on the target. The price from PrecioObjeto is announced, and the seller gets 5 points
 * and a counter of 15.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using static Plus.HabboHotel.Roleplay.Rol;
using Plus.HabboHotel.Users;
using System;
using System.Text;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class VenderMedicinaComando : IChatCommand
    {
        public string PermissionRequired => "comando_ventas_vender_medicina";
        public string Parameters => "%usuario% %medicina%";
        public string Description => "Vender medicina.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null)
                return;

            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Session.GetRoleplay().Empresa != null && (Juego.EmpleoPermiso(Session, "farmacia") && Session.GetRoleplay().Trabajando)))
            {
                if (Params.Length != 3)
                {
                    Session.SendWhisper("Uso del comando - :vendermedicina %usuario% %medicina%");
                    return;
                }

                // The cooldown entry is created before the room test, so a first call from outside
                // the pharmacy still leaves a 0 entry behind.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("vender_medicina"))
                    Session.GetRoleplay().MultiplesColisiones.Add("vender_medicina", 0);
                if (Session.GetRoleplay().MultiplesColisiones["vender_medicina"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["vender_medicina"] + "/15]");
                    return;
                }

                // The room is tested after the cooldown, so a player who is outside the pharmacy
                // and still on cooldown sees the cooldown message first.
                if (Session.GetHabbo().CurrentRoomId != Juego.SalaFarmacia)
                {
                    Session.SendWhisper("No te encuentras en la farmacia.");
                    return;
                }

                // After the exact-length check, Params has three entries, so these conditionals
                // always take the indexed value.
                var objetivo_nombre = Params.Length >= 1 ? Params[1] : "";
                var objetivo_medicina = Params.Length >= 2 ? Params[2] : "";

                if (string.IsNullOrEmpty(objetivo_nombre) || string.IsNullOrEmpty(objetivo_medicina))
                {
                    Session.SendWhisper("No se encontro el usuario o la medicina.");
                    return;
                }

                GameClient Target = PlusEnvironment.GetGame().GetClientManager().GetClientByUsername(objetivo_nombre);
                if (Target == null)
                {
                    Session.SendWhisper("No se encontro el usuario.");
                    return;
                }

                if (Session.GetHabbo().Username == Target.GetHabbo().Username)
                {
                    Session.SendWhisper("No puedes venderte algo a ti mismo.");
                    return;
                }

                var sb = new StringBuilder();
                sb.Append($"*toma de la vitrina un ");
                // Matching is done on the lowered word; for example, "RedBull" becomes "redbull"
                // and selects the energy drink. Unknown words reach the default usage whisper
                // before anything is stored on the target.
                switch (objetivo_medicina.ToLower())
                {
                    case "botiquin": case "vida": case "salud":
                        // A held count of 99 passes, because 99 + 1 = 100 is not over 100. A count
                        // of 100 or more is refused by both halves.
                        if (Target.GetRoleplay().MisObjetos(ObjetoMochila.Botiquines) >= 100 || Target.GetRoleplay().MisObjetos(ObjetoMochila.Botiquines) + 1 > 100)
                        {
                            Session.SendWhisper("El usuario ya tienes el maximo de botiquines en el inventario.");
                            return;
                        }

                        Target.GetRoleplay().MedicinaOferta = ObjetoMochila.Botiquines;
                        Target.GetRoleplay().OfertaMedicina = true;
                        sb.Append($"botiqutin ");
                        break;
                    case "energizante": case "redbull": case "monster":
                        if (Target.GetRoleplay().MisObjetos(ObjetoMochila.Energizantes) >= 100 || (Target.GetRoleplay().MisObjetos(ObjetoMochila.Energizantes) + 1 > 100))
                        {
                            Session.SendWhisper("El usuario ya tienes el maximo de energizantes en el inventario.");
                            return;
                        }
                        Target.GetRoleplay().MedicinaOferta = ObjetoMochila.Energizantes;
                        Target.GetRoleplay().OfertaMedicina = true;
                        sb.Append($"energizante ");
                        break;
                    default:
                        Session.SendWhisper("Uso del comando - :vendermedicina %usuario% %botiquin/energizante%");
                        return;
                }

                // This relies on MedicinaOferta having been set by whichever case ran, since the
                // default case returns before reaching here.
                int precio = Target.GetRoleplay().PrecioObjeto(Target.GetRoleplay().MedicinaOferta);
                sb.Append($"y se lo ofrece a {Target.GetHabbo().Username} por ${precio}*");
                Juego.Chat(Session, sb.ToString(), 6);
                Target.GetRoleplay().UltimaOferta = TipoOferta.Medicina;
                Target.SendWhisper($"Recibiste una oferta de ${precio} por {objetivo_medicina}, escribe :aceptar para comprar el producto o ignora esta oferta.");

                // This command records no sales achievement progress, only the 5 points. The
                // counter of 15 then blocks further calls while it stays above 0.
                HabboStats stats = Session.GetHabbo().GetStats();
                stats.AchievementPoints += 5;
                Session.GetRoleplay().MultiplesColisiones["vender_medicina"] = 15;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
            else
                Session.SendWhisper("No puedes hacer uso de este comando", 0);
        }
    }
}
