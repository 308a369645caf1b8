#!/usr/bin/env python3
"""Writes Resources/Tables from the plain tables beside this file.

Each <Name>.txt becomes Resources/Tables/<Name>.txt encrypted as GameData.ParseTables reads it
(Base64 of AES-256-CBC with PKCS7 padding, key = SHA256 of the key text, IV = first 16 bytes of
SHA256 of the IV text, the pair from ParseInfo.AddressDic), Index.txt lists each table's SHA1,
and GameAssets.txt is the text handed to Encrypt.SetDummy.
Run from anywhere: python3 tools/tables/make_tables.py
"""
import base64
import hashlib
import os

from cryptography.hazmat.primitives import padding
from cryptography.hazmat.primitives.ciphers import Cipher, algorithms, modes

HERE = os.path.dirname(os.path.abspath(__file__))
OUT = os.path.join(HERE, "..", "..", "Resources", "Tables")

# ParseInfo.AddressDic, in eTable order
ADDRESS = [
    ("Index", "400", "1A42"), ("Wreck", "1A07", "2F1D"), ("Beast", "29EC", "2B38"), ("Mutant", "756", "A62"),
    ("EquipItem", "1ACC", "30F0"), ("BattleFactor", "4EE", "2AF5"), ("CriChanceGold", "1874", "2652"),
    ("BattleFactorGem", "15F6", "6C6"), ("CriChanceGem", "1885", "A72"), ("CreatorFactor", "2B0E", "1BB5"),
    ("CreatorAuto", "2525", "34B0"), ("LobbySpace", "2B1E", "2B5"), ("CreatorUpgrade", "10F1", "358"),
    ("UpgradeChance", "2631", "2943"), ("AccountLevel", "350D", "32F8"), ("MeatGold", "30CA", "1BA7"),
    ("MeatEgg", "756", "A62"), ("Shop", "1463", "3440"), ("Quest", "8EE", "262B"), ("Invention", "29B6", "D0E"),
    ("Localize", "261C", "201C"),
]


def encrypt(text, key, iv):
    padder = padding.PKCS7(128).padder()
    data = padder.update(text.encode("utf-8")) + padder.finalize()
    cipher = Cipher(algorithms.AES(hashlib.sha256(key.encode("utf-8")).digest()),
                    modes.CBC(hashlib.sha256(iv.encode("utf-8")).digest()[:16]))
    enc = cipher.encryptor()
    return base64.b64encode(enc.update(data) + enc.finalize()).decode("ascii")


def write(name, text):
    with open(os.path.join(OUT, name + ".txt"), "w", newline="\n") as f:
        f.write(text)


def main():
    os.makedirs(OUT, exist_ok=True)
    index = ["Name;SHA1"]
    for name, key, iv in ADDRESS[1:]:
        with open(os.path.join(HERE, name + ".txt"), encoding="utf-8", newline="") as f:
            plain = f.read()
        index.append("%s;%s" % (name, hashlib.sha1(plain.encode("utf-8")).hexdigest()))
        write(name, encrypt(plain, key, iv))
    _, key, iv = ADDRESS[0]
    write("Index", encrypt("\n".join(index) + "\n", key, iv))
    write("GameAssets", "World Beast War game tables\n")


if __name__ == "__main__":
    main()
