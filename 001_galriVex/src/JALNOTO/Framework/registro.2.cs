using System.Web.UI.WebControls;
using galriVex.Veloz.Framework;


namespace galriVex.JALNOTO.Framework
{
    public class registro
    {
            public string Nome { get; set; }
            public string Telefone { get; set; }
            public string DDD { get; set; }
            public string Endereco { get; set; }
            public string Numero { get; set; } 
            public string Complemento { get; set; } 
            public string Bairro { get; set; }
            public string cep { get; set; } 
            public string Cidade { get; set; } 
            public string uf { get; set; }
            public string sexo { get; set; }
            public string nascimento { get; set; }
        }
}
