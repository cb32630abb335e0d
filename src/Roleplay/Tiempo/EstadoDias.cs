/*
 * Drives street lighting from the roleplay clock. LlamarFuncionesEstadosDias reads
 * Tiempo.Rol_Horas and Rol_Minutos and picks a lightness for every background toner, through
 * CambiarFondo, and a moodlight intensity, through CambiarInterruptores. Both setters read the
 * matching items from the database and use DevolverSalasActivas to decide whether an item's room
 * is updated live. CambiarInterruptores also uses EsUnaCalle to choose which other rooms get their
 * stored preset rewritten. Every item costs several queries, so the fade branches issue many
 * queries in a single call.
 */
using System;
using System.Data;
using System.Collections.Concurrent;
using Plus.Database.Interfaces;
using Plus.HabboHotel.Roleplay;
using Plus.HabboHotel.GameClients;
using Plus.HabboHotel.Rooms;
using Plus.HabboHotel.Users;
using Plus.HabboHotel.Items;
using Plus.Communication.Packets.Outgoing;
using Plus.Communication.Packets.Outgoing.Rooms.Engine;
using Plus.Communication.Packets.Outgoing.Inventory.Purse;
using Plus.Communication.Packets.Outgoing.Inventory.Furni;
using log4net;
using Plus.Utilities;

namespace Plus.HabboHotel.Roleplay.Tiempo
{
    class EstadoDias
    {
        public static void LlamarFuncionesEstadosDias()
        {
            // Hours 0 to 4 are night: lightness 20 and intensity 60. The minute test holds for any
            // minute from 0 to 59.
            if (Tiempo.Rol_Horas <= 4 && Tiempo.Rol_Minutos <= 59)
            {///H< 4:59, Noche
                CambiarFondo(140, 140, 20);
                CambiarInterruptores(1, "#000000", 60, false);
            }
            else if (Tiempo.Rol_Horas == 5 && Tiempo.Rol_Minutos == 1)
            { //T-> 5:1, Madrugada
                // At exactly 5:01 the whole fade runs in one call. Lightness climbs from 20 to 140
                // while intensity follows x = 2i + 5, held at 60 below 60 and capped at 255. For
                // example, i = 20 gives x = 45, so 60 is sent; i = 40 sends 85; from i = 125 on,
                // 255 is sent. x is always odd, so it never equals 60 and exactly one setter fires
                // per step.
                for (int i = 20; i <= 140; i = (checked(i + 1)))
                {
                    CambiarFondo(140, 140, i);
                    int x = ((i * 2) + 5);
                    if (x < 60) CambiarInterruptores(1, "#000000", 60, false);
                    if (x > 60 && x < 255) CambiarInterruptores(1, "#000000", x, false);
                    if (x >= 255) CambiarInterruptores(1, "#000000", 255, false);
                }
            }
            else if (Tiempo.Rol_Horas >= 6 && Tiempo.Rol_Horas <= 17)
            { //H> 6 H< 17, Dia
                CambiarFondo(140, 140, 140);
                CambiarInterruptores(1, "#000000", 255, false);
            }
            else if (Tiempo.Rol_Horas == 18 && Tiempo.Rol_Minutos == 1)
            { //T-> 18:1, Anochecer
                // At exactly 18:01 the fade runs down from lightness 140 to 20 with x = 2i. i =
                // 140 gives 280, so 255 is sent; i = 100 sends 200; from i = 30 down, x is 60 or
                // less, so 60 is sent.
                for (int i = 140; i >= 20; i = (checked(i - 1)))
                {
                    CambiarFondo(140, 140, i);
                    int x = ((i * 2));
                    if (x >= 255) CambiarInterruptores(1, "#000000", 255, false);
                    if (x > 60 && x < 255) CambiarInterruptores(1, "#000000", x, false);
                    if (x <= 60) CambiarInterruptores(1, "#000000", 60, false);
                }
            }
            else if (Tiempo.Rol_Horas == 18 && Tiempo.Rol_Minutos >= 35 || Tiempo.Rol_Horas >= 19)
            { //H: 18 M:35 / 19, Noche
                CambiarFondo(140, 140, 20);
                CambiarInterruptores(1, "#000000", 60, false);
            }
        }

        /// <summary>
        /// Sets the given preset on every item of base 1805 in the street rooms. Live rooms get it
        /// in memory and on the client; the others only get the stored row updated.
        /// </summary>
        public static void CambiarInterruptores(int Presente, string ColorCodigo, int Intensidad, bool SoloFondo)
        {
            using (IQueryAdapter Consulta = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                Consulta.SetQuery("SELECT * FROM items WHERE base_item = '1805' ORDER BY id DESC");
                Consulta.RunQuery();
                DataTable Tabla = Consulta.GetTable();

                foreach (DataRow Fila in Tabla.Rows)
                {
                    // A nonzero result is the item's own room id, returned when some online user
                    // has that room as home. Such a room is loaded and changed in memory; any
                    // other room takes the stored-row path below.
                    int SalaActiva = DevolverSalasActivas(Convert.ToInt32(Fila["room_id"])); if (SalaActiva != 0)
                    {
                        Room Sala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(SalaActiva); Item Objeto = Sala.GetRoomItemHandler().GetItem(Convert.ToInt32(Fila["id"]));
                        if (Objeto == null) continue;

                        // A moodlight item replaces the room's MoodlightData with a new instance
                        // built from that item's id before the preset is applied.
                        if (Objeto.GetBaseItem().InteractionType == InteractionType.MOODLIGHT)
                            Sala.MoodlightData = new Items.Data.Moodlight.MoodlightData(Objeto.Id);

                        // Live rooms whose description lacks "calle" are left unchanged, and the
                        // test is case-sensitive.
                        if (Sala.Description.Contains("calle"))
                        {
                            // This returns rather than continuing, so a live street room with no
                            // moodlight data stops every later row from being processed.
                            if (Sala.MoodlightData == null) return;
                            Sala.MoodlightData.Enabled = true; Sala.MoodlightData.CurrentPreset = Presente;
                            Sala.MoodlightData.UpdatePreset(Presente, ColorCodigo, Intensidad, SoloFondo, false);
                            Objeto.ExtraData = Sala.MoodlightData.GenerateExtraData();
                            Objeto.UpdateState();
                        }
                    }
                    else if (EsUnaCalle(Convert.ToInt32(Fila["room_id"])))
                    {
                        string Opcions;
                        // Preset 1, 2 or 3 selects column preset_one, preset_two or preset_three.
                        // Any other value writes preset_one, so Presente = 7 updates preset_one.
                        switch (Presente)
                        {
                            case 1: Opcions = "one"; break;
                            case 2: Opcions = "two"; break;
                            case 3: Opcions = "three"; break;
                            default: Opcions = "one"; break;
                        }

                        using (IQueryAdapter Adapter = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                        {
                            Adapter.SetQuery("UPDATE room_items_moodlight SET preset_" + Opcions + " = @preset WHERE item_id = @itemId LIMIT 1");
                            // The stored preset is the colour, the intensity and
                            // BoolToEnum(SoloFondo) joined by commas, for example "#000000,60,"
                            // followed by that value.
                            Adapter.AddParameter("preset", ColorCodigo + "," + Intensidad + "," + PlusEnvironment.BoolToEnum(SoloFondo));
                            Adapter.AddParameter("itemId", Convert.ToInt32(Fila["id"]));
                            Adapter.RunQuery();
                        }
                    }
                }
            }
        }

        public static void CambiarFondo(int Matiz, int Saturacion, int Luminacion)
        {
            // Any value outside 0 to 255 makes the call do nothing, not even a database write.
            if (Matiz > 255 || Saturacion > 255 || Luminacion > 255) return;
            if (Matiz < 0 || Saturacion < 0 || Luminacion < 0) return;

            using (IQueryAdapter Consulta = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                Consulta.SetQuery("SELECT * FROM items WHERE base_item = '31484' ORDER BY id DESC");
                Consulta.RunQuery();
                DataTable Tabla = Consulta.GetTable();

                foreach (DataRow Fila in Tabla.Rows)
                {
                    // Every toner row's stored state is rewritten, whether or not its room is
                    // live, and with no street check, unlike CambiarInterruptores. Reusing the
                    // adapter for the update does not disturb the loop, because the selected rows
                    // are already held in Tabla.
                    Consulta.SetQuery("UPDATE `room_items_toner` SET `enabled` = '1', `data1` = @data1, `data2` = @data2, `data3` = @data3 WHERE `id` = @itemId LIMIT 1");
                    Consulta.AddParameter("itemId", Convert.ToInt32(Fila["id"]));
                    Consulta.AddParameter("data1", Matiz);
                    Consulta.AddParameter("data2", Saturacion);
                    Consulta.AddParameter("data3", Luminacion);
                    Consulta.RunQuery();

                    int SalaActiva = DevolverSalasActivas(Convert.ToInt32(Fila["room_id"])); if (SalaActiva != 0)
                    {
                        Room Sala = PlusEnvironment.GetGame().GetRoomManager().LoadRoom(SalaActiva);
                        Item Objeto = Sala.GetRoomItemHandler().GetItem(Convert.ToInt32(Fila["id"]));
                        // A toner missing from the live room is skipped; later rows still update.
                        if (Objeto == null) continue;
                        // Only live rooms get their in-memory TonerData changed and an
                        // ObjectUpdateComposer sent to their users.
                        Sala.TonerData.Hue = Matiz; Sala.TonerData.Saturation = Saturacion; Sala.TonerData.Lightness = Luminacion; Sala.TonerData.Enabled = 1;
                        Sala.SendPacket(new ObjectUpdateComposer(Objeto, Sala.OwnerId));
                        Objeto.UpdateState();
                    }
                }
            }
        }

        /// <summary>
        /// Returns SalaID when at least one online user has it as home_room, and 0 otherwise. The
        /// query filters on that room, so the first row, the highest user id, already gives the
        /// answer, and the loop returns on it.
        /// </summary>
        public static int DevolverSalasActivas(int SalaID)
        {
            int SalaUsada = 0;
            using (IQueryAdapter Consulta = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                Consulta.SetQuery("SELECT * FROM users WHERE home_room = @SalaID AND online = '1' ORDER BY id DESC");
                Consulta.AddParameter("SalaID", SalaID);
                Consulta.RunQuery();
                DataTable Tabla = Consulta.GetTable();

                foreach (DataRow Fila in Tabla.Rows)
                {
                    if (Fila["home_room"] == DBNull.Value) return SalaUsada = 0;
                    return SalaUsada = Convert.ToInt32(Fila["home_room"]);
                }
            }
            return SalaUsada;
        }

        /// <summary>
        /// Returns true when the room's description contains "calle" and false for any other
        /// matching row. When no room has that id, the loop never runs and the starting value,
        /// true, is returned.
        /// </summary>
        public static bool EsUnaCalle(int SalaID)
        {
            bool Casa = true;
            using (IQueryAdapter Consulta = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                Consulta.SetQuery("SELECT * FROM rooms WHERE id = @SalaID");
                Consulta.AddParameter("SalaID", SalaID);
                Consulta.RunQuery();
                DataTable Tabla = Consulta.GetTable();

                foreach (DataRow Fila in Tabla.Rows)
                {
                    if (Fila["id"] == DBNull.Value) return Casa = false;
                    if (Convert.ToString(Fila["description"]).Contains("calle")) return Casa = true;
                    return Casa = false;
                }
            }

            return Casa;
        }
    }
}
