/*
 * Lets a worker with the "narco" job permission, or a holder of the company-commands right, offer
 * one unit of a drug to another online player. There is no room requirement. After argument,
 * cooldown, target and self checks, a switch matches the typed name case-insensitively to an
 * ObjetoMochila value. It refuses if the target already holds 100, and otherwise marks the offer
 * on the target. The price comes from the target's PrecioObjeto, and the seller's "vender_droga"
 * counter is set to 15.
 */
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Roleplay;
using static Plus.HabboHotel.Roleplay.Rol;
using Plus.HabboHotel.Users;
using System;
using System.Text;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    class VenderDrogaComando : IChatCommand
    {
        public string PermissionRequired => "comando_ventas_vender_droga";
        public string Parameters => "%usuario% %droga%";
        public string Description => "Vender droga.";

        public void Execute(GameClient Session, Room Room, string[] Params)
        {
            // Returning here gives no reply to players with neither the right nor a company. So
            // the else branch at the end only answers company members who lack the "narco"
            // permission or are off shift.
            if (!Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") && Session.GetRoleplay().Empresa == null)
                return;

            if (Session.GetHabbo().GetPermissions().HasRight("comandos_empresas") || (Session.GetRoleplay().Empresa != null && (Juego.EmpleoPermiso(Session, "narco") && Session.GetRoleplay().Trabajando)))
            {
                if (Params.Length != 3)
                {
                    Session.SendWhisper("Uso del comando - :venderdroga %usuario% %droga%");
                    return;
                }

                // The entry is created at 0 on first use so the indexer on the next line always
                // finds the key.
                if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("vender_droga"))
                    Session.GetRoleplay().MultiplesColisiones.Add("vender_droga", 0);
                if (Session.GetRoleplay().MultiplesColisiones["vender_droga"] > 0)
                {
                    Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["vender_droga"] + "/15]");
                    return;
                } 

                // After the exact-length check, Params has three entries, so these conditionals
                // always take the indexed value.
                var objetivo_nombre = Params.Length >= 1 ? Params[1] : "";
                var objetivo_droga = Params.Length >= 2 ? Params[2] : "";

                if (string.IsNullOrEmpty(objetivo_nombre) || string.IsNullOrEmpty(objetivo_droga))
                {
                    Session.SendWhisper("No se encontro el usuario o la droga.");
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

                // The chat line is built in three parts: this opening, a phrase chosen per drug in
                // the switch, and the price suffix appended after the switch.
                var sb = new StringBuilder();
                sb.Append($"*saca de su mochila ");
                // Aliases map several words to one item; for example, "mota" and "cannabis" both
                // choose Marihuana. Any other word falls to the default usage whisper before
                // anything is written to the target.
                switch (objetivo_droga.ToLower())
                {
                    case "marihuana": case "cannabis": case "mota":
                        // Both halves refuse the same counts. With 99 held, 99 >= 100 is false and
                        // 99 + 1 = 100 is not over 100, so the sale goes on. With 100 held, both
                        // halves are true.
                        if (Target.GetRoleplay().MisObjetos(ObjetoMochila.Marihuana) >= 100 || Target.GetRoleplay().MisObjetos(ObjetoMochila.Marihuana) + 1 > 100)
                        {
                            Session.SendWhisper("El usuario ya tienes el maximo de marihuana en el inventario.");
                            return;
                        }
                        Target.GetRoleplay().DrogaOferta = ObjetoMochila.Marihuana;
                        Target.GetRoleplay().OfertaDroga = true;
                        // The typed word is echoed with its original casing, so "MOTA" shows as
                        // "una bolsa con MOTA".
                        sb.Append($"una bolsa con {objetivo_droga} ");
                        break;
                    case "heroina":
                        if (Target.GetRoleplay().MisObjetos(ObjetoMochila.Heroina) >= 100 || Target.GetRoleplay().MisObjetos(ObjetoMochila.Heroina) + 1 > 100)
                        {
                            Session.SendWhisper("El usuario ya tienes el maximo de heroina en el inventario.");
                            return;
                        }
                        Target.GetRoleplay().DrogaOferta = ObjetoMochila.Heroina;
                        Target.GetRoleplay().OfertaDroga = true;
                        sb.Append($"una bolsa con heroina y una jeringa ");
                        break;
                    case "extasis": case "tachas":
                        if (Target.GetRoleplay().MisObjetos(ObjetoMochila.Extasis) >= 100 || Target.GetRoleplay().MisObjetos(ObjetoMochila.Extasis) + 1 > 100)
                        {
                            Session.SendWhisper("El usuario ya tienes el maximo de extasis en el inventario.", 0);
                            return;
                        }
                        Target.GetRoleplay().DrogaOferta = ObjetoMochila.Extasis;
                        Target.GetRoleplay().OfertaDroga = true;
                        sb.Append($"{objetivo_droga} ");
                        break;
                    case "lsd": case "cuadros":
                        if (Target.GetRoleplay().MisObjetos(ObjetoMochila.Lsd) >= 100 || Target.GetRoleplay().MisObjetos(ObjetoMochila.Lsd) + 1 > 100)
                        {
                            Session.SendWhisper("El usuario ya tienes el maximo de lsd en el inventario.");
                            return;
                        }
                        Target.GetRoleplay().DrogaOferta = ObjetoMochila.Lsd;
                        Target.GetRoleplay().OfertaDroga = true;
                        sb.Append($"{objetivo_droga} ");
                        break;
                    case "cocaina": case "coca":
                        if (Target.GetRoleplay().MisObjetos(ObjetoMochila.Cocaina) >= 100 || Target.GetRoleplay().MisObjetos(ObjetoMochila.Cocaina) + 1 > 100)
                        {
                            Session.SendWhisper("El usuario ya tienes el maximo de cocaina en el inventario.");
                            return;
                        }
                        Target.GetRoleplay().DrogaOferta = ObjetoMochila.Cocaina;
                        Target.GetRoleplay().OfertaDroga = true;
                        sb.Append($"una bolsa con {objetivo_droga} ");
                        break;
                    case "hongos": case "hongo":
                        if (Target.GetRoleplay().MisObjetos(ObjetoMochila.Hongos) >= 100 || (Target.GetRoleplay().MisObjetos(ObjetoMochila.Hongos) + 1 > 100))
                        {
                            Session.SendWhisper("El usuario ya tienes el maximo de energizantes en el inventario.");
                            return;
                        }
                        Target.GetRoleplay().DrogaOferta = ObjetoMochila.Hongos;
                        Target.GetRoleplay().OfertaDroga = true;
                        sb.Append($"hongos alucinogenos ");
                        break;
                    default:
                        Session.SendWhisper("Uso del comando - :venderdroga %usuario% %marihuana/heroina/extasis/lsd/cocaina/hongos%");
                        return;
                }

                // The price is read from the target's state for the item just chosen. This works
                // only because every non-default case sets DrogaOferta before breaking.
                int precio = Target.GetRoleplay().PrecioObjeto(Target.GetRoleplay().DrogaOferta);
                sb.Append($"y se lo ofrece a {Target.GetHabbo().Username} por ${precio}*");
                Juego.Chat(Session, sb.ToString(), 6);
                // DrogaOferta and OfertaDroga were already set inside the switch; this records the
                // kind and tells the target through the whisper.
                Target.GetRoleplay().UltimaOferta = TipoOferta.Droga;
                Target.SendWhisper($"Recibiste una oferta de ${precio} por {objetivo_droga}, escribe :aceptar para comprar el producto.");

                // This command records no sales achievement progress, only the 5 points.
                HabboStats stats = Session.GetHabbo().GetStats();
                stats.AchievementPoints += 5;
                // A value of 15 keeps the guard near the top refusing calls until the counter
                // returns to 0.
                Session.GetRoleplay().MultiplesColisiones["vender_droga"] = 15;
                Session.GetRoleplay().CheckingMultiCooldown = true;
            }
            else
                Session.SendWhisper("No puedes hacer uso de este comando", 0);
        }
    }
}
