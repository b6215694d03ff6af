/*
 * Maps a row of the clientes table onto a plain object. Every property is marked as a column with
 * the argument-free DBColumnProperty, so none of them is given a column name, type or size. The
 * class does not derive from BaseClass.
 */
using System;
using galriVex.Veloz.Framework;

namespace galriVex.Veloz.Framework.Importer
{
    [DBTableClass("clientes")]
    public class Clientes
    {
        [DBColumnProperty]
        public string logradouro { get; set; }
        [DBColumnProperty]
        public string bairro { get; set; }
        [DBColumnProperty]
        public string cidade { get; set; }
        [DBColumnProperty]
        public string uf { get; set; }
        [DBColumnProperty]
        public string cep { get; set; }
        [DBColumnProperty]
        public DateTime nascimento { get; set; }
        [DBColumnProperty]
        public string nome { get; set; }
        /// <summary>
        /// A CPF held as a double keeps no leading zeros. A number starting with 0 therefore comes
        /// back shorter than eleven digits unless it is padded when formatted.
        /// </summary>
        [DBColumnProperty]
        public double cpf { get; set; }
        [DBColumnProperty]
        public string ddd1 { get; set; }
        [DBColumnProperty]
        public string telefone1 { get; set; }
        [DBColumnProperty]
        public string ddd2 { get; set; }
        [DBColumnProperty]
        public string telefone2 { get; set; }
        [DBColumnProperty]
        public string ddd3 { get; set; }
        [DBColumnProperty]
        public string telefone3 { get; set; }
        [DBColumnProperty]
        public string ddd4 { get; set; }
        [DBColumnProperty]
        public string telefone4 { get; set; }
        [DBColumnProperty]
        public int id { get; set; }
        [DBColumnProperty]
        public int version { get; set; }
        [DBColumnProperty]
        public PublishStatus disabled { get; set; }
        [DBColumnProperty]
        public DateTime updatedate { get; set; }
        [DBColumnProperty]
        public int updateuser { get; set; }
        [DBColumnProperty]
        public string sexo { get; set; }
    }
}
