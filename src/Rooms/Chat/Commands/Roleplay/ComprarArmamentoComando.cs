/*
 * Handles the chat command that buys missiles, bullets or bombs for a plane the player already
 * owns, and only inside the airport room. The guards run in this order: room, argument count, work
 * state, flying state, then a per-player cooldown counter stored under "comprar_armamento". After
 * that the plane definition is looked up by name, the quantity is parsed and clamped to 1..50, and
 * a switch on the ammo kind picks the price and the counter to change. Each branch checks that the
 * plane carries that weapon and keeps a 500-unit cap. It then charges credits, saves the owned
 * plane and announces the purchase. Reaching the end adds 5 achievement points and starts a
 * cooldown of 15.
 */
using System;

namespace Plus.HabboHotel.Rooms.Chat.Commands.Roleplay
{
    using Roleplay = Plus.HabboHotel.Roleplay;

    class ComprarArmamentoComando : IChatCommand
	{
        public string PermissionRequired => "comando_ventas_comprar_armamento";

        public string Parameters => "%avion% %tipo% %cantidad%";

        public string Description => "Comprar munición de un avion.";

        public void Execute(GameClients.GameClient Session, Room Room, string[] Params)
        {
            Roleplay.Aviones.EstructuraAvion TipoAvion = null;

            // The room is taken from the Habbo's CurrentRoomId, not from the Room argument.
            if (Session.GetHabbo().CurrentRoomId != Roleplay.Juego.SalaAeropuerto)
            { Session.SendWhisper("No te encuentras en el aeropuerto.", 1); return; }

            // Params[0] is the command word itself, so the three listed arguments make a length of
            // 4.
            if (Params.Length != 4)
            { Session.SendWhisper("Uso del comando - :comprararmamento %avion% %tipo% %cantidad%", 1); return; }

            // Any one of the job or service-vehicle flags blocks the purchase.
            if (Session.GetRoleplay().Trabajando || Session.GetRoleplay().Ambulancia || Session.GetRoleplay().Patrulla || Session.GetRoleplay().PatrullaTransito || Session.GetRoleplay().CamionSwat || Session.GetRoleplay().CamionValores)
            { Session.SendWhisper("No puedes hacer esto mientras trabajas.", 1); return; }

            // Both being in the air and having a plane equipped block the purchase, so ammo is
            // only added while the player is on foot.
            if (Session.GetRoleplay().Volando || Session.GetRoleplay().AvionEquipado != null)
            { Session.SendWhisper("Por favor baja de tu avion antes de realizar una compra.", 1); return; }

            // The key is created at 0 on first use so the indexer read on the next line cannot
            // throw KeyNotFoundException. A positive value means a cooldown is running, and it is
            // shown against the 15 it is reset to at the end.
            if (!Session.GetRoleplay().MultiplesColisiones.ContainsKey("comprar_armamento"))
            { Session.GetRoleplay().MultiplesColisiones.Add("comprar_armamento", 0); }
            if (Session.GetRoleplay().MultiplesColisiones["comprar_armamento"] > 0)
            { Session.SendWhisper("Relajate! [" + Session.GetRoleplay().MultiplesColisiones["comprar_armamento"] + "/15]", 1); return; }

            // A null result is reported only after the quantity parse, so an unknown plane with a
            // bad quantity gets the usage message rather than "not found".
            TipoAvion = PlusEnvironment.GetGame().ObAvionesAdministrador().GenObAviones(Params[1]);

            string Tipo = Params[2];
            // Non-numeric text and values past Int32 range get the usage message, before the
            // clamp below runs.
            int Cantidad;
            if (!int.TryParse(Params[3], out Cantidad))
            { Session.SendWhisper("Uso del comando - :comprararmamento %avion% %tipo% %cantidad%", 1); return; }

            int Costo = 0;

            // Clamp examples: 0 or -3 becomes 1, and 80 becomes 50, so one purchase buys at most
            // 50 units.
            if (Cantidad < 1) { Cantidad = 1; } else if (Cantidad > 50) { Cantidad = 50; }

            if (TipoAvion == null)
            { Session.SendWhisper("No se encontro el avion.", 1); return; }

            // MisAviones is keyed by the definition's Id, and its entry holds the player's live
            // ammo counts for that plane.
            if (Session.GetRoleplay().MisAviones.ContainsKey(TipoAvion.Id))
            {
                switch (Tipo.ToLower())
                {
                    case "misiles":
                    case "misil":
                        if (!TipoAvion.Lanzacohetes)
                        { Session.SendWhisper("Este avion no tiene Lanza Misiles.", 1); return; }

                        // Missiles cost 10 each, so 30 missiles cost 300 credits.
                        Costo = 10 * Cantidad;

                        // The cap is 500 per plane. With 480 missiles, buying 30 reaches 510 and
                        // is refused, while buying 20 reaches exactly 500 and passes. The first
                        // test is already covered by the second because Cantidad is at least 1.
                        if (Session.GetRoleplay().MisAviones[TipoAvion.Id].Misiles >= 500 || Session.GetRoleplay().MisAviones[TipoAvion.Id].Misiles + Cantidad > 500)
                        { Session.SendWhisper("Ya tienes el maximo de bombas en el deposito del avion.", 1); return; }

                        // The count is raised, credits are taken and the client balance is
                        // refreshed, and only then is the plane entry saved, so the saved record
                        // includes the new count.
                        if (Session.GetHabbo().Credits >= Costo)
                        {
                            Session.GetRoleplay().MisAviones[TipoAvion.Id].Misiles += Cantidad;

                            Session.GetHabbo().Credits -= Costo;
                            Session.GetRoleplay().ActualizarCreditos();

                            Session.GetRoleplay().GuardarAviones(Session.GetRoleplay().MisAviones[TipoAvion.Id]);

                            Roleplay.Juego.Chat(Session, "*compro " + Cantidad + " misil(es) para " + TipoAvion.Avion + " por $" + Costo + "*", 6);
                        } else
                        { Session.SendWhisper("No tienes el dinero suficiente para comprar los misiles de tu " + TipoAvion.Avion + " ($" + Costo + ")", 1); return; }
                        break;

                    case "balas":
                    case "metralletas":
                        if (!TipoAvion.Metralletas)
                        { Session.SendWhisper("Este avion no tiene metralletas.", 1); return; }

                        // Bullets cost 2 each, so the 50-unit maximum costs 100 credits. The 500
                        // cap works as it does for missiles.
                        Costo = 2 * Cantidad;

                        if (Session.GetRoleplay().MisAviones[TipoAvion.Id].Balas >= 500 || Session.GetRoleplay().MisAviones[TipoAvion.Id].Balas + Cantidad > 500)
                        { Session.SendWhisper("Ya tienes el maximo de bombas en el deposito del avion.", 1); return; }

                        if (Session.GetHabbo().Credits >= Costo)
                        {
                            Session.GetRoleplay().MisAviones[TipoAvion.Id].Balas += Cantidad;

                            Session.GetHabbo().Credits -= Costo;
                            Session.GetRoleplay().ActualizarCreditos();

                            Session.GetRoleplay().GuardarAviones(Session.GetRoleplay().MisAviones[TipoAvion.Id]);

                            Roleplay.Juego.Chat(Session, "*compro " + Cantidad + " bala(s) para " + TipoAvion.Avion + " por $" + Costo + "*", 6);
                        }
                        else
                        { Session.SendWhisper("No tienes el dinero suficiente para comprar las balas de tu " + TipoAvion.Avion + " ($" + Costo + ")", 1); return; }
                        break;

                    case "bombas":
                    case "bomba":
                        if (!TipoAvion.Bombas)
                        { Session.SendWhisper("Este avion no tiene deposito para bombas.", 1); return; }

                        // Bombs cost 5 each, so 12 bombs cost 60 credits.
                        Costo = 5 * Cantidad;

                        if (Session.GetRoleplay().MisAviones[TipoAvion.Id].Bombas >= 500 || Session.GetRoleplay().MisAviones[TipoAvion.Id].Bombas + Cantidad > 500)
                        { Session.SendWhisper("Ya tienes el maximo de bombas en el deposito del avion.", 1); return; }

                        if (Session.GetHabbo().Credits >= Costo)
                        {
                            Session.GetRoleplay().MisAviones[TipoAvion.Id].Bombas += Cantidad;

                            Session.GetHabbo().Credits -= Costo;
                            Session.GetRoleplay().ActualizarCreditos();

                            Session.GetRoleplay().GuardarAviones(Session.GetRoleplay().MisAviones[TipoAvion.Id]);

                            Roleplay.Juego.Chat(Session, "*compro " + Cantidad + " bomba(s) para " + TipoAvion.Avion + " por $" + Costo + "*", 6);
                        }
                        else
                        { Session.SendWhisper("No tienes el dinero suficiente para comprar las bombas de tu " + TipoAvion.Avion + " ($" + Costo + ")", 1); return; }
                        break;

                    // An unknown kind only whispers the usage and breaks, so execution still
                    // reaches the points and the cooldown below.
                    default:
                        Session.SendWhisper("Uso del comando - :comprararmamento %avion% %bombas/misiles/balas% %cantidad%", 1);
                        break;
                }
            }
            else
                Session.SendWhisper("Al parecer no tienes un " + TipoAvion.Avion + ".", 1);

            // Every path that passes the validations reaches this line, including the default
            // branch and the not-owned whisper, and adds 5 points. Early returns skip both the
            // points and the cooldown.
            Session.GetHabbo().GetStats().AchievementPoints += 5;
                
            // The counter is set to 15, matching the "/15" in the cooldown whisper, and
            // CheckingMultiCooldown is flagged on the player.
            Session.GetRoleplay().MultiplesColisiones["comprar_armamento"] = 15;
            Session.GetRoleplay().CheckingMultiCooldown = true;
        }
    }
}
