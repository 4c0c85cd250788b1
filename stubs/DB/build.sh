#!/bin/bash
# 給与計算DX2024Pro のデータベース（DB\PayCalc.db）の代替（スタブ）を PayCalc.sql から作る。
# EncryptDecrypt.Encrypt と同じ形式：先頭 16 バイトが IV、AES-128-CBC、PKCS7、
# 鍵はパスワードの UTF-8 を 16 バイトに切り詰め（足りなければ 0 で埋め）たもの。
set -e
cd "$(dirname "$0")"
password='ENCRYPTION_PASSWORD_PLACEHOLDER'
key=$(printf '%s' "$password" | head -c 16 | od -An -tx1 | tr -d ' \n')
key=$(printf '%-32s' "$key" | tr ' ' 0)
iv=$(openssl rand -hex 16)
work=$(mktemp -d)
sqlite3 "$work/PayCalc.db" < PayCalc.sql
{ printf "$(echo "$iv" | sed 's/../\\x&/g')"; openssl enc -aes-128-cbc -K "$key" -iv "$iv" -in "$work/PayCalc.db"; } > PayCalc.db
rm -r "$work"
