/*
 * Helpers: FillLeft for an int or string value, Parse to double, RemoveCharacters, and keyed Crypt
 * and Decrypt.
 */
using System;

namespace galriVex.Interfaces
{
    public interface IUtil
    {
        string FillLeft(string character, int lenght, int valuetofill);
        string FillLeft(string character, int lenght, string valuetofill);
        double Parse(string value);
        String RemoveCharacters(String numero);
        string Crypt(string key, string value);
        string Decrypt(string key, string value);
    }

}
