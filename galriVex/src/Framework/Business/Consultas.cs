/*
 * Searches the nomes index and the empresas and usuarios tables for a query string, collects the
 * hits into five lists of Registro, and can seed the index from VelozCad data. The one-argument
 * constructor tries the text as a CPF, then as a Matricula, and falls back to LIKE searches over
 * companies and users only when both parsed values are zero. The two-argument constructor matches
 * an exact CPF and matricula pair. ConsultaVelozCad writes a Pessoal row into nomes for a CPF it
 * finds, so AlreadConsulted returns true for that CPF afterwards.
 */
using System.Collections.Generic;
using galriVex.JALNOTO.Framework;
using galriVex.Veloz.Framework;
namespace galriVex.Framework.Business
{
    public class Consultas
    {
        string cpf;
        string matricula;
        Session SLDSession;
        /// <summary>
        /// Returns true only when the CPF is valid and VelozCad yields a non-blank name. If nomes
        /// already has a row for the CPF, the insert is skipped but the result is still true. The
        /// Clientes object is opened and filled in memory, and no save call follows in this method.
        /// </summary>
        public static bool ConsultaVelozCad(CPF cpf,Session SLDSession)
        {
            if (cpf.Valid)
            {
                VelozCad vfcad = new VelozCad(SLDSession);
                vfcad.Open(cpf.Value);
                if (vfcad.Nome.Trim() != "")
                {
                    //Recria cadastro a partir de VelozCad
                    Clientes cliente = new Clientes(SLDSession);
                    cliente.Open(cpf, (Matricula)0, Convenios.Nenhum);
                    cliente.CPF = cpf;
                    cliente.Nome = vfcad.Nome;
                    cliente.Orgao = Convenios.Nenhum;
                    cliente.Matricula = (Matricula)0;

                    Session DBIndexer = SLDSession.Connections.MatriculasIndexerSession;

                    // count(*) returns a single row whatever the limit, so this counts every nomes
                    // row for the CPF under any convenio. The insert runs only when that count is
                    // zero.
                    if (DBIndexer.ExecuteScalar("select count(*) from nomes where cpf = @arg1 limit 1", cpf.Value) <= 0)
                    {
                        Session MatriculasIndexerSession = SLDSession.Connections.MatriculasIndexerSession;
                        MatriculasIndexerSession.ExecuteNonQuery("insert ignore into nomes (cpf, matricula,convenio,nome) values (@arg1,@arg2,@arg3,@arg4)", vfcad.CPF.Value, 0, Convenios.Pessoal, vfcad.Nome);
                    }
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when nomes holds a row for the CPF under Pessoal or Nenhum, which includes the rows
        /// ConsultaVelozCad inserts with Pessoal.
        /// </summary>
        internal static bool AlreadConsulted(CPF cpf,Session SLDSession)
        {
            Session indexerSession = SLDSession.Connections.MatriculasIndexerSession;
            return indexerSession.ExecuteScalar("select count(*) from nomes where cpf = @arg1 and (convenio = @arg2 or convenio = @arg3)", cpf.Value, Convenios.Pessoal, Convenios.Nenhum) > 0;
        }
        /// <summary>
        /// Every list starts empty, so callers can read all five without null checks. One query can
        /// fill both Matriculas and CPFs if the text parses as both a valid CPF and a valid
        /// Matricula.
        /// </summary>
        public Consultas(string consulta,Session SLDSession)
        {
            this.Clientes = new List<Registro>();
            this.CPFs = new List<Registro>();
            this.Matriculas = new List<Registro>();
            this.Usuarios = new List<Registro>();
            this.Empresas = new List<Registro>();
            CPF CPF = (CPF)consulta;
            if(CPF.Valid)
            {
                object[][] data = SLDSession.Connections.MatriculasIndexerSession.GetObjects("select matricula,nome,convenio from nomes where cpf = @arg1", CPF.Value);
                if (data != null && data.Length > 0)
                {
                    foreach (object[] row in data)
                    { 
                        Registro clienteRegistro = new Registro();
                        clienteRegistro.CPF = (CPF)consulta;
                        clienteRegistro.Matricula = (Matricula)row[0].ToString();
                        // int.Parse throws if the convenio column does not hold integer text, and
                        // that aborts the whole constructor.
                        clienteRegistro.Orgao = (Convenios)int.Parse(row[2].ToString());
                        clienteRegistro.Nome = row[1].ToString();
                        this.Matriculas.Add(clienteRegistro);
                    }
                }
            }
            {
                Matricula Matricula = (Matricula)consulta;
                if(Matricula.Valid)
                {
                    object[][] data = SLDSession.Connections.MatriculasIndexerSession.GetObjects("select cpf,nome,convenio from nomes where matricula = @arg1", Matricula.Value);
                    if (data != null && data.Length > 0)
                    {
                        foreach (object[] row in data)
                        {
                            Registro clienteRegistro = new Registro();
                            clienteRegistro.CPF = (CPF)row[0].ToString();
                            clienteRegistro.Matricula = (Matricula)consulta;
                            clienteRegistro.Orgao = (Convenios)int.Parse(row[2].ToString());
                            clienteRegistro.Nome = row[1].ToString();
                            this.CPFs.Add(clienteRegistro);
                        }
                    }
                }
                    //Pesquisa em empresas cadastradas
                    if(Matricula.Value == 0 && CPF.Value == 0)
                    {
                    object[][] data;
                    // When LoggedEmpresa is 2, the master filter is dropped and every enabled
                    // company can match; otherwise only companies whose master equals
                    // LoggedEmpresa match. The pattern wraps the query in percent signs, so abc
                    // becomes %%abc%% and matches any domain or email containing abc.
                    if (SLDSession.LoggedEmpresa == 2)
                        data = SLDSession.GetObjects("select id,dominio from empresas where disabled = 0 and (dominio like @arg1 or email like @arg1)", "%%" + consulta + "%%");
                    else
                        data = SLDSession.GetObjects("select id,dominio from empresas where disabled = 0 and (dominio like @arg1 or email like @arg1) and master = @arg2 ", "%%" + consulta + "%%", SLDSession.LoggedEmpresa);

                    if (data != null && data.Length > 0)
                    {
                        foreach (object[] row in data)
                        {
                            Registro clienteRegistro = new Registro();
                            // Company and user hits reuse Registro: the row id is stored in
                            // Matricula and Orgao is Convenios.Empresa for both, so callers tell
                            // them apart by list, not by Orgao.
                            clienteRegistro.Matricula = (Matricula)row[0].ToString();
                            clienteRegistro.Orgao = Convenios.Empresa;
                            clienteRegistro.Nome = row[1].ToString();
                            this.Empresas.Add(clienteRegistro);
                        }
                    }

                    //Pesquisa em usuarios cadastrados
                    if (SLDSession.LoggedEmpresa == 2)
                        data = SLDSession.GetObjects("select id,login from usuarios where disabled = 0 and (login like @arg1 or email like @arg1 or nome like @arg1) ", "%%" + consulta + "%%");
                    else
                        data = SLDSession.GetObjects("select id,login from usuarios where disabled = 0 and (login like @arg1 or email like @arg1 or nome like @arg1) and empresa = @arg2 ", "%%" + consulta + "%%", SLDSession.LoggedEmpresa);

                     if (data != null && data.Length > 0)
                    {
                        foreach (object[] row in data)
                        {
                            Registro clienteRegistro = new Registro();
                            clienteRegistro.Matricula = (Matricula)row[0].ToString();
                            clienteRegistro.Orgao = Convenios.Empresa;
                            clienteRegistro.Nome = row[1].ToString();
                            this.Usuarios.Add(clienteRegistro);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Exact lookup on both keys that fills only Matriculas. The CPF is converted first, but
        /// the matricula string is passed to the query as given, and the other four lists stay
        /// empty.
        /// </summary>
        public Consultas(string cpf, string matricula, Session SLDSession)
        {
            this.Clientes = new List<Registro>();
            this.CPFs = new List<Registro>();
            this.Matriculas = new List<Registro>();
            this.Usuarios = new List<Registro>();
            this.Empresas = new List<Registro>();
            CPF _CPF = (CPF)cpf;
            object[][] data = SLDSession.Connections.MatriculasIndexerSession.GetObjects("select matricula,nome,convenio from nomes where cpf = @arg1 and matricula = @arg2", _CPF.Value, matricula);
            if (data != null && data.Length > 0)
            {
                foreach (object[] row in data)
                { 
                    Registro clienteRegistro = new Registro();
                    clienteRegistro.CPF = _CPF;
                    clienteRegistro.Matricula = (Matricula)row[0].ToString();
                    clienteRegistro.Orgao = (Convenios)int.Parse(row[2].ToString());
                    clienteRegistro.Nome = row[1].ToString();
                    Matriculas.Add(clienteRegistro);
                }
            }
        }
        public List<Registro> CPFs { get; set; }
        public List<Registro> Matriculas { get; set; }
        public List<Registro> Clientes { get; set; }
        public List<Registro> Empresas { get; set; }
        public List<Registro> Usuarios { get; set; }
    }
}
