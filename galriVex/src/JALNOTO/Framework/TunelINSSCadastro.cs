/*
 * Data holder for one benefit record: registration number, CPF, name, birth date, address, phone,
 * value and paying bank fields, using framework types such as Matricula, CPF, Cep, Telefone and
 * real. It has no behaviour; TunelINSS exposes one through Cadastro, which TunelINSS itself never
 * sets.
 */
using System;
using galriVex.JALNOTO.Framework;
using galriVex.Veloz.Framework;

namespace galriVex.JALNOTO.Framework
{
    public class TunelINSSCadastro
    {
        public double id { get; set; }
        public Matricula numbenef { get; set; }
        public string nome { get; set; }
        public CPF cpf { get; set; }
        public Nascimento datanascimento { get; set; }
        public real vlbenef { get; set; }
        public string endereco { get; set; }

        public string bairro { get; set; }
        public string cidade { get; set; }
        public string uf { get; set; }
        public Cep cep { get; set; }
        public Telefone telefone { get; set; }


        public int especie { get; set; }
        public string bancobenef { get; set; }
        public string id_orgao_pag { get; set; }
        public string id_ag_pag { get; set; }
        public DateTime dib { get; set; }
        public string cad_origem { get; set; }
    }
}
