/*
 * Static helpers that read and write mafia rows directly in the database. They cover name, badge
 * and rank lookups, the founder id, writing a member's in-memory mafia counters back to
 * rol_mafias, and creating a new mafia. Nothing is cached: each call opens its own query reactor.
 * The string lookups fall back to fixed text when an id is not positive or the query returns null.
 */
using Plus.HabboHotel.GameClients;

namespace Plus.HabboHotel.Roleplay.Mafias
{
    public class Mafias
    {
        /// <summary>
        /// A MafiaId of 0 or below skips the query and returns "Sin mafia". The same text is
        /// returned when no name comes back.
        /// </summary>
        public static string ObtenerNombre(int MafiaId)
        {
            if (MafiaId > 0)
            {
                string MafiaNombre;

                using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    dbClient.SetQuery("SELECT `nombre` FROM rol_mafias WHERE id = @idmafia");
                    dbClient.AddParameter("idmafia", MafiaId);
                    MafiaNombre = dbClient.GetString();

                    if (MafiaNombre == null) MafiaNombre = "Sin mafia";
                    return MafiaNombre;
                }
            }
            return "Sin mafia";
        }

        public static string ObtenerPlaca(int MafiaId)
        {
            if (MafiaId > 0)
            {
                string MafiaPlaca;

                using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    dbClient.SetQuery("SELECT `placa` FROM rol_mafias WHERE id = @idmafia");
                    dbClient.AddParameter("idmafia", MafiaId);
                    MafiaPlaca = dbClient.GetString();

                    // The fallback badge code is the same one returned for a non-positive id.
                    if (MafiaPlaca == null) MafiaPlaca = "b0101X";
                    return MafiaPlaca;
                }
            }
            return "b0101X";
        }

        /// <summary>
        /// There are two different fallbacks: "No encontrado" when either id is 0 or below, and
        /// "Sin puesto" when the query returns no name for a valid pair.
        /// </summary>
        public static string ObtenerPuesto(int MafiaId, int PuestoId)
        {
            if (MafiaId > 0 && PuestoId > 0)
            {
                string MafiaNombre;

                using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    dbClient.SetQuery("SELECT `nombre` FROM rol_mafias_puestos WHERE mafia_id = @idmafia AND puesto_id = @idpuesto");
                    dbClient.AddParameter("idmafia", MafiaId);
                    dbClient.AddParameter("idpuesto", PuestoId);
                    MafiaNombre = dbClient.GetString();

                    if (MafiaNombre == null) MafiaNombre = "Sin puesto";
                    return MafiaNombre;
                }
            }
            return "No encontrado";
        }

        /// <summary>
        /// Unlike the other lookups there is no guard on MafiaId, so the query always runs. A
        /// result of 0 is turned into 1, so the caller never receives 0.
        /// </summary>
        public static int ObtenerFundador(int MafiaId)
        {
            int Fundador;

            using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("SELECT `fundador` FROM rol_mafias WHERE id = @idmafia");
                dbClient.AddParameter("idmafia", MafiaId);
                Fundador = dbClient.GetInteger();

                if (Fundador == 0) Fundador = 1;

                return Fundador;
            }
        }

        /// <summary>
        /// Copies five counters from the user's loaded MiMafia over the row with that mafia's id;
        /// PuntosPurga and Puesto are not written. The row takes whatever values the calling user's
        /// copy holds at that moment, replacing what was stored.
        /// </summary>
        public static void ActualizarEstadisticas(GameClient Usuario)
        {
            if (Usuario == null) return;
            if (Usuario.GetRoleplay() == null) return;
            if (Usuario.GetRoleplay().MiMafia == null) return;

            using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
            {
                dbClient.SetQuery("UPDATE rol_mafias SET asesinatos = @asesinatos, muertes = @muertes, puntos = @puntos, nivel = @nivel, experiencia = @experiencia WHERE id = @idmafia");
                dbClient.AddParameter("asesinatos", Usuario.GetRoleplay().MiMafia.Asesinatos);
                dbClient.AddParameter("muertes", Usuario.GetRoleplay().MiMafia.Muertes);
                dbClient.AddParameter("puntos", Usuario.GetRoleplay().MiMafia.Puntos);
                dbClient.AddParameter("nivel", Usuario.GetRoleplay().MiMafia.Nivel);
                dbClient.AddParameter("experiencia", Usuario.GetRoleplay().MiMafia.Experiencia);
                dbClient.AddParameter("idmafia", Usuario.GetRoleplay().MiMafia.Id);
                dbClient.RunQuery();
            }
        }

        /// <summary>
        /// Inserts the mafia with the caller as founder and UNIX_TIMESTAMP() as the creation time,
        /// then reads back its id. It adds rank 1 "Reclutado" and rank 2 "Fundador" for that id.
        /// The creator gets rank 2, and the new row is reloaded through CargarMafia into MiMafia.
        /// </summary>
        public static void CrearMafia(GameClient Usuario, string Nombre, string Descripcion, string Placa, string ColorUno, string ColorDos, bool Cuadro)
		{
            int Id = 0;

            using (var dbClient = PlusEnvironment.GetDatabaseManager().GetQueryReactor())
                {
                    dbClient.SetQuery("INSERT INTO `rol_mafias` (`nombre`, `descripcion`, `placa`, `fundador`, `fundacion`, `color_uno`, `color_dos`) VALUES (@nombre, @descripcion, @placa, @creador, UNIX_TIMESTAMP(), @color1, @color2)");
                    dbClient.AddParameter("nombre", Nombre);
                    dbClient.AddParameter("descripcion", Descripcion);
                    dbClient.AddParameter("creador", Usuario.GetHabbo().Id);
                    dbClient.AddParameter("placa", Placa);
                    dbClient.AddParameter("color1", ColorUno);
                    dbClient.AddParameter("color2", ColorDos);
                    // InsertQuery returns the new row's id, which the two rank inserts and the
                    // reload all depend on, so it must come first.
                    Id = System.Convert.ToInt32(dbClient.InsertQuery());
                    dbClient.SetQuery("INSERT INTO `rol_mafias_puestos` (`mafia_id`, `puesto_id`, `nombre`) VALUES (@mid, '1', 'Reclutado')");
                    dbClient.AddParameter("mid", Id);
                    dbClient.RunQuery();
                    dbClient.SetQuery("INSERT INTO `rol_mafias_puestos` (`mafia_id`, `puesto_id`, `nombre`) VALUES (@mid, '2', 'Fundador')");
                    dbClient.AddParameter("mid", Id);
                    dbClient.RunQuery();
                    Usuario.GetRoleplay().MafiaPuesto = 2;
                    dbClient.SetQuery("SELECT * FROM rol_mafias WHERE id = @mafia");
                    dbClient.AddParameter("mafia", Id);
                    System.Data.DataRow dRow = dbClient.GetRow();
                    if (dRow != null)
                    {
                        Usuario.GetRoleplay().MiMafia = Usuario.GetRoleplay().CargarMafia(dRow, 2);
                    }
                    else
                    {
                        // If the new row cannot be read back, the user's mafia and rank columns in
                        // rol_usuarios are reset to 0.
                        dbClient.SetQuery("UPDATE rol_usuarios SET id_mafia = 0, id_mafia_puesto = 0 WHERE id = @idusuario");
                        dbClient.AddParameter("idusuario", Usuario.GetHabbo().Id);
                        dbClient.RunQuery();
                    }
                    // This call comes after MafiaPuesto and MiMafia are assigned. Then 1000
                    // credits are subtracted from the creator and ActualizarCreditos is called.
                    Usuario.GetRoleplay().GuardarEstadoMafia();
                    Usuario.GetHabbo().Credits = Usuario.GetHabbo().Credits - 1000;
                    Usuario.GetRoleplay().ActualizarCreditos();

                    Juego.Chat(Usuario, "*creo la mafia " + Nombre + "*", 6);
                }
        }
    }
}
