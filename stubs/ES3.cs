// Stand-in for Easy Save 3 (ES3): values by key in a JSON file, by default SaveFile.es3 in
// persistentDataPath; with ES3Settings(path, AES, password) the file is AES-encrypted with a key
// derived from the password.
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using UnityEngine;

public static class ES3
{
    public enum EncryptionType
    {
        None = 0,
        AES = 1,
    }

    public static void Save<T>(string key, T value) => Save(key, value, new ES3Settings());

    public static void Save<T>(string key, T value, ES3Settings settings)
    {
        var values = File.Exists(settings.Path) ? Read(settings) : new Dictionary<string, JsonElement>();
        // Values go through System.Text.Json, so only types that serializer can round-trip
        // survive; real ES3 uses its own type-aware serializer and file format.
        values[key] = JsonSerializer.SerializeToElement(value);
        byte[] bytes = JsonSerializer.SerializeToUtf8Bytes(values);
        Directory.CreateDirectory(System.IO.Path.GetDirectoryName(settings.Path));
        File.WriteAllBytes(settings.Path, settings.Encryption == EncryptionType.AES ? Encrypt(bytes, settings.Password) : bytes);
    }

    public static T Load<T>(string key) => Load<T>(key, new ES3Settings());

    /// <summary>Throws when the file or the key is missing, as ES3 does.</summary>
    public static T Load<T>(string key, ES3Settings settings)
    {
        if (!File.Exists(settings.Path)) throw new FileNotFoundException("File \"" + settings.Path + "\" could not be found.");
        if (!Read(settings).TryGetValue(key, out var value)) throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + settings.Path + "\".");
        return value.Deserialize<T>();
    }

    private static Dictionary<string, JsonElement> Read(ES3Settings settings)
    {
        byte[] bytes = File.ReadAllBytes(settings.Path);
        if (settings.Encryption == EncryptionType.AES) bytes = Decrypt(bytes, settings.Password);
        return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(bytes);
    }

    private static Aes Create(string password, byte[] salt)
    {
        var aes = Aes.Create();
        aes.Key = Rfc2898DeriveBytes.Pbkdf2(Encoding.UTF8.GetBytes(password), salt, 10000, HashAlgorithmName.SHA256, 32);
        return aes;
    }

    private static byte[] Encrypt(byte[] plain, string password)
    {
        byte[] salt = RandomNumberGenerator.GetBytes(16);
        using var aes = Create(password, salt);
        aes.GenerateIV();
        var output = new MemoryStream();
        output.Write(salt);
        output.Write(aes.IV);
        output.Write(aes.EncryptCbc(plain, aes.IV));
        return output.ToArray();
    }

    private static byte[] Decrypt(byte[] data, string password)
    {
        using var aes = Create(password, data[..16]);
        return aes.DecryptCbc(data[32..], data[16..32]);
    }
}

public class ES3Settings
{
    internal readonly string Path;
    internal readonly ES3.EncryptionType Encryption;
    internal readonly string Password;

    public ES3Settings() : this(System.IO.Path.Combine(Application.persistentDataPath, "SaveFile.es3"), ES3.EncryptionType.None, null)
    {
    }

    public ES3Settings(string path, ES3.EncryptionType encryptionType, string encryptionPassword)
    {
        Path = path;
        Encryption = encryptionType;
        Password = encryptionPassword;
    }
}
