// WS upload server stand-in: stores the files and fields of each multipart POST and answers 200.
// Usage: node wsserver.js PORT STORAGE_DIR  (each request lands in STORAGE_DIR/<n>/, its fields in fields.json)
'use strict';
const busboy = require('busboy');
const fs = require('fs');
const http = require('http');
const path = require('path');

const [port, directory] = process.argv.slice(2);
let count = 0;

http
  .createServer((req, res) => {
    const dir = path.join(directory, String(++count));
    fs.mkdirSync(dir, { recursive: true });
    const fields = {};
    const writes = [];
    let parser;
    try {
      parser = busboy({ headers: req.headers });
    } catch (err) {
      res.statusCode = 400;
      return res.end(err.message);
    }
    parser.on('field', (name, value) => (fields[name] = value));
    parser.on('file', (name, file, info) => {
      const out = fs.createWriteStream(path.join(dir, path.basename(info.filename)));
      writes.push(new Promise((resolve) => out.on('finish', resolve)));
      file.pipe(out);
    });
    parser.on('close', async () => {
      await Promise.all(writes);
      fs.writeFileSync(path.join(dir, 'fields.json'), JSON.stringify(fields));
      res.end('OK');
    });
    req.pipe(parser);
  })
  .listen(Number(port), '127.0.0.1', () => console.log(`WS stand-in listening on 127.0.0.1:${port}`));
